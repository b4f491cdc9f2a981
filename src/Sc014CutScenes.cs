/*
 * Builds the reception-scene cutscenes from their keys. The builders take no data, so
 * BuildCutscene drops whatever data the caller passes, and it returns null for an unregistered
 * key. The accessors re-read the scene config on each call and cast it to Sc014SceneConfig. The
 * cutscenes mix mover walks, chat show and hide steps, character chat lines, scene config actions
 * and achievement ids; the book's click plays 001_004.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sc014CutScenes : CutsceneBehaviour {

	public const string CUTSCENE_001_001 = "csc_001_001";
	public const string CUTSCENE_001_002 = "csc_001_002";
	public const string CUTSCENE_001_003 = "csc_001_003";
	public const string CUTSCENE_001_004 = "csc_001_004";
	public const string CUTSCENE_001_006 = "csc_001_006";
	public const string CUTSCENE_001_009 = "csc_001_009";
	public const string CUTSCENE_001_011 = "csc_001_011";
	private delegate Cutscene BuildScene();
	private Dictionary<object, BuildScene> cutscenesBuilders;

	/// <summary>
	/// Looks the key up in the table that Awake fills, so a call before Awake would meet a null
	/// table.
	/// </summary>
	override protected Cutscene BuildCutscene(string key, object data = null){
		return cutscenesBuilders.ContainsKey(key)? cutscenesBuilders[key]() : null;
	}

    private Sc014ReceptionistBehaviour Receptionist { get { return ((Sc014SceneConfig)MainSceneHandler.Instance.SceneConfig).Receptionist; } }

    private Sc014MainCharacterBehaviour MainCharacter { get { return ((Sc014SceneConfig)MainSceneHandler.Instance.SceneConfig).MainCharacter; } }
    private Sc001GuiderBehaviour Guider { get { return ((Sc014SceneConfig)MainSceneHandler.Instance.SceneConfig).Guider; } }
    private Sc014BookBehaviour Book { get { return ((Sc014SceneConfig)MainSceneHandler.Instance.SceneConfig).Book; } }
    private MoverTargetBehaviour InitToMover { get { return ((Sc014SceneConfig)MainSceneHandler.Instance.SceneConfig).InitToMover; } }

    void Awake () {
		cutscenesBuilders = new Dictionary<object, BuildScene> {
			{ CUTSCENE_001_001, GetCutscene001_001 },
			{ CUTSCENE_001_002, GetCutscene001_002 },
			{ CUTSCENE_001_003, GetCutscene001_003 },
			{ CUTSCENE_001_004, GetCutscene001_004 },
			{ CUTSCENE_001_006, GetCutscene001_006 },
			{ CUTSCENE_001_011, GetCutscene001_011 },
		};
	}

	/// <summary>
	/// Walks to the receptionist, opens the chat with Jeremy and the receptionist, then hands the
	/// scene config its GAME1 action.
	/// </summary>
	private Cutscene GetCutscene001_001(){
		ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
		List<ActionParametered> actionsParametered = new List<ActionParametered>();
		actionsParametered.Add(new ActionParametered(this.Receptionist, MainSceneHandler.Instance.SceneConfig.Mover, this.Receptionist));
        actionsParametered.Add(new ActionParametered(this, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Receptionist, false, false, true)));
		actionsParametered.Add(new ActionParametered(this, MainSceneHandler.Instance.SceneConfig, Sc014SceneConfig.ACTIONN_KEY.GAME1));
        return new Cutscene(Sc014CutScenes.CUTSCENE_001_001, actionsParametered, true);
	}

	/// <summary>
	/// Only walks the mover to the InitToMover target.
	/// </summary>
	private Cutscene GetCutscene001_002(){
		List<ActionParametered> actionsParametered = new List<ActionParametered>();
		actionsParametered.Add(new ActionParametered(this, MainSceneHandler.Instance.SceneConfig.Mover, this.InitToMover));
        return new Cutscene(Sc014CutScenes.CUTSCENE_001_002, actionsParametered, true);
	}

	/// <summary>
	/// Opens the chat with Jeremy and Onega, passes the SC001_INTRO achievement to the scene config
	/// as an int, lets the guider say its CHAT28 line and hides the chat.
	/// </summary>
	private Cutscene GetCutscene001_003(){
		ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
        return new Cutscene(Sc014CutScenes.CUTSCENE_001_003, new ActionParametered[] {
								new ActionParametered(chat, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Onega, false, false, true)),
								new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)BabelConsts.ACHIEVEMENTS.SC001_INTRO),
								new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT28),
								new ActionParametered(chat, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE)
        					}, true);
	}

    /// <summary>
    /// HIDE is listed after the book step. With a non-glitching receptionist, that step opens the
    /// chat and reports finished only on the next scene event.
    /// </summary>
    private Cutscene GetCutscene001_004()
    {
		ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
        return new Cutscene(Sc014CutScenes.CUTSCENE_001_004, new ActionParametered[] {
			                    new ActionParametered(this.Book, MainSceneHandler.Instance.SceneConfig.Mover, this.Book),
			                    new ActionParametered(this.Book, this.Book, null),
			                    new ActionParametered(chat, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE)
			                   }, true);
	}

	/// <summary>
	/// Walks to the receptionist, then gives the scene config the GAME3 key of Sc001SceneConfig.
	/// </summary>
	private Cutscene GetCutscene001_006(){
        return new Cutscene(Sc014CutScenes.CUTSCENE_001_006, new ActionParametered[] {
								new ActionParametered(this.Receptionist, MainSceneHandler.Instance.SceneConfig.Mover, this.Receptionist),
                                new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, Sc001SceneConfig.ACTIONN_KEY.GAME3)
        					}, true);
	}

	/// <summary>
	/// Opens the chat with Jeremy alone, has the main character say lines CHAT10 to CHAT12, hides
	/// the chat and passes the SC001_FIRST_RECEPTION achievement id as an int.
	/// </summary>
	private Cutscene GetCutscene001_011(){
		ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
        List<ActionParametered> actionsParametered = new List<ActionParametered>();
        actionsParametered.Add(new ActionParametered(chat, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, null, false, false, true)));
        actionsParametered.Add(new ActionParametered(this.MainCharacter, this.MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT10));
        actionsParametered.Add(new ActionParametered(this.MainCharacter, this.MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT11));
        actionsParametered.Add(new ActionParametered(this.MainCharacter, this.MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT12));
        actionsParametered.Add(new ActionParametered(chat, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE));
        actionsParametered.Add(new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)BabelConsts.ACHIEVEMENTS.SC001_FIRST_RECEPTION));
		return new Cutscene(Sc014CutScenes.CUTSCENE_001_011, actionsParametered, true);
	}
}
