/*
 * Single-cutscene builder for the traveller scene: the traveller walks its route, then the scene
 * handler receives the config's NextScene as data. BuildCutscene passes the caller's data through,
 * though this builder ignores it, and returns null for any other key.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sc013CutScenes : CutsceneBehaviour {

	public const string CUTSCENE001 = "csc_013_001";
	private delegate Cutscene BuildScene(object data = null);
	private Dictionary<object, BuildScene> cutscenesBuilders;

    public Sc013Traveller Traveller { get { return ((Sc013SceneConfig)MainSceneHandler.Instance.SceneConfig).Traveller; } }
    protected override Cutscene BuildCutscene(string key, object data = null){
		return cutscenesBuilders.ContainsKey(key)? cutscenesBuilders[key](data) : null;
	}

	void Awake () {
		cutscenesBuilders = new Dictionary<object, BuildScene> {
			{ CUTSCENE001, GetCutscene001 },
		};
	}

    private Cutscene GetCutscene001(object data = null)
    {
		return new Cutscene(Sc013CutScenes.CUTSCENE001, new ActionParametered[] {
			new ActionParametered(this, Traveller, null),
			new ActionParametered(MainSceneHandler.Instance, MainSceneHandler.Instance, MainSceneHandler.Instance.SceneConfig.NextScene)
		}, true);
    }
}
