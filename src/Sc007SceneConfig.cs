/*
 * Empty subclass of SceneConfig that adds no members and inherits everything.
 */
using UnityEngine;

public class Sc007SceneConfig : SceneConfig
{



}
