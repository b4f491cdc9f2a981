/*
 * Scene config exposing the traveller; on Start it plays the travel cutscene.
 */
using UnityEngine;

public class Sc013SceneConfig : SceneConfig {

    public Sc013Traveller Traveller;

	private void Start(){
        MainSceneHandler.Instance.PlayCutscene(Sc013CutScenes.CUTSCENE001, null);
	}
}
