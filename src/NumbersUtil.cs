/*
 * Clamps a float into min to max through Unity's Mathf.Clamp.
 */
using UnityEngine;

public static class NumbersUtil
{
    public static float Clamp(float value, float min, float max)
    {
        return Mathf.Clamp(value, min, max);
    }
}
