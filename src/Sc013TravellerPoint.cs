/*
 * One route stop: where to go and how long to wait there.
 */
using UnityEngine;

[System.Serializable]
public class Sc013TravellerPoint {
    public Transform Target;
    public float DelayOnTarget;
}
