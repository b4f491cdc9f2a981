/*
 * Registers one cutscene key, and BuildCutscene returns null for any other key. The builder casts
 * data to Sc007CorridorDoorBehaviour, which that door's OnClick passes as itself. It then gives
 * the door to the Mover and finally runs the door's DoIt with null data.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sc007CutScenes : CutsceneBehaviour
{
	public const string CUTSCENE001 = "csc_007_001";

	Dictionary<object,BuildScene> cutscenesBuilders;
	delegate Cutscene BuildScene(object data);

	protected override Cutscene BuildCutscene (string key, object data = null)
	{
		return cutscenesBuilders.ContainsKey (key) ? cutscenesBuilders[key] (data) : null;
	}

	void Awake ()
	{
		cutscenesBuilders = new Dictionary<object,BuildScene> ();
		cutscenesBuilders.Add (CUTSCENE001, GetCutscene001);
	}

	Cutscene GetCutscene001 (object data)
	{
		Sc007CorridorDoorBehaviour door = (Sc007CorridorDoorBehaviour)data;
		return new Cutscene (CUTSCENE001, new ActionParametered[] {
			new ActionParametered (door, MainSceneHandler.Instance.SceneConfig.Mover, door),
			new ActionParametered (door, door, null)
		});
	}
}
