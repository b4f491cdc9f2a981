/*
 * Configures a scene. On Start it plays a cutscene, and DoItParametered runs the GAME1 action by
 * playing a Sc014Game001 that is created on first use from Game1Text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Sc014SceneConfig : SceneConfig {
	public enum ACTIONN_KEY{
		GAME1
	}
	public TextAsset Game1Text;
	public Sc014ReceptionistBehaviour Receptionist;
	public Sc014MainCharacterBehaviour MainCharacter;
	public Sc001GuiderBehaviour Guider;
	public Sc014BookBehaviour Book;
	public MoverTargetBehaviour InitToMover;

	private Sc014Game001 game1;
	public Sc014Game001 Game1 {
		get{
			// The game is built on first access, so Game1Text must be assigned by then.
			if(game1 == null){
				game1 = new Sc014Game001(Game1Text);
			}
			return game1;
		}
	}

	protected override void DoItParametered(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish) {
		var key = (ACTIONN_KEY)data;
		var shouldWait = true;
		switch (key) {
			case ACTIONN_KEY.GAME1:
				Game1.Play();
				break;
			default:
				break;
		}

		// shouldWait is always true, so any key, unknown ones included, reports completion right
		// after Play returns, provided a callback was given.
		if (shouldWait && onFinish != null) {
			onFinish(null,false);
		}
	}

	// Use this for initialization
	void Start () {
		MainSceneHandler.Instance.PlayCutscene(Sc014CutScenes.CUTSCENE_001_002);
	}
}
