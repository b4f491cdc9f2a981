/*
 * Scene configuration that adds nothing to the inherited SceneConfig behaviour.
 */
using UnityEngine;

public class Sc000SceneConfig : SceneConfig
{
}
