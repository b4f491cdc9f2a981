/*
 * Builds the cutscenes for two string keys: Awake registers one builder per key, and BuildCutscene
 * calls the matching builder with the caller's data or returns null for any other key. Each
 * cutscene has two steps: the scene's Mover is given the target object, then that object runs with
 * null data.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sc006CutScenes : CutsceneBehaviour
{
	public const string CUTSCENE001 = "csc_006_001";
	public const string CUTSCENE003 = "csc_006_003";

	Dictionary<object,BuildScene> cutscenesBuilders;
	delegate Cutscene BuildScene(object data);

	public Sc006CutScenes()
	{}

	protected override Cutscene BuildCutscene (string key, object data = null)
	{
		return cutscenesBuilders.ContainsKey (key) ? cutscenesBuilders[key] (data) : null;
	}

	/// <summary>
	/// Casts the current SceneConfig on every read, so this throws InvalidCastException in a scene
	/// whose config is not an Sc006SceneConfig.
	/// </summary>
	Sc006SignBehaviour Sign
	{
		get { return ((Sc006SceneConfig)MainSceneHandler.Instance.SceneConfig).Sign; }
	}

	void Awake ()
	{
		cutscenesBuilders = new Dictionary<object,BuildScene> ();
		cutscenesBuilders.Add (CUTSCENE001, GetCutscene001);
		cutscenesBuilders.Add (CUTSCENE003, GetCutscene003);
	}

	Cutscene GetCutscene001 (object data)
	{
		Sc006CorridorDoorBehaviour door = (Sc006CorridorDoorBehaviour)data;
		return new Cutscene (CUTSCENE001, new ActionParametered[] {
			new ActionParametered (door, MainSceneHandler.Instance.SceneConfig.Mover, door),
			new ActionParametered (door, door, null)
		});
	}

	Cutscene GetCutscene003 (object data)
	{
		return new Cutscene (CUTSCENE003,new ActionParametered []{
			new ActionParametered(Sign,MainSceneHandler.Instance.SceneConfig.Mover,Sign),
			new ActionParametered(Sign,Sign,null)
		});
	}

}
