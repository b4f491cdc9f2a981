/*
 * Extends SceneConfig with the Sign reference that Sc006CutScenes reads through a cast.
 */
using UnityEngine;

public class Sc006SceneConfig : SceneConfig
{
	public Sc006SignBehaviour Sign;
}
