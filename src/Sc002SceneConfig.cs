/*
 * Holds the scene's platform, which the cutscene builders read through MainSceneHandler.
 */
using UnityEngine;

public class Sc002SceneConfig : SceneConfig
{
    public Sc002PlatformBehaviour Platform;
}
