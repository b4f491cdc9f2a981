/*
 * Maps string keys to factory methods that assemble scripted scene sequences. Awake registers one
 * builder per constant key, and the BuildCutscene override invokes the matching builder or returns
 * null. Each builder reads its actors (receptionist, guider, book, platform, barrier, chat frame,
 * persistent store) from the current scene config at call time. It then lists ActionParametered
 * steps in play order: chat lines, moves through the scene's Mover, achievements, item changes,
 * waits and a final scene change.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sc015CutScenes : CutsceneBehaviour {
	/// <summary>
	/// Each constant is both the dictionary key and the identifier passed to its Cutscene
	/// constructor, so changing a value changes lookup and the built cutscene's key together.
	/// </summary>
	public const string CUTSCENE_001_001 = "csc_001_001";
	public const string CUTSCENE_001_002 = "csc_001_002";
	public const string CUTSCENE_001_003 = "csc_001_003";
	public const string CUTSCENE_001_004 = "csc_001_004";
	public const string CUTSCENE_001_005 = "csc_001_005";
	public const string CUTSCENE_001_006 = "csc_001_006";
	public const string CUTSCENE_001_007 = "csc_001_007";
	public const string CUTSCENE_001_008 = "csc_001_008";
	public const string CUTSCENE_001_009 = "csc_001_009";
	public const string CUTSCENE_001_010 = "csc_001_010";
	public const string CUTSCENE_001_011 = "csc_001_011";

	/// <summary>
	/// Null until Awake runs. Keys are typed as object, but string keys still match by content
	/// because the default comparer calls string's Equals override.
	/// </summary>
	Dictionary<object, BuildScene> cutscenesBuilders;

	/// <summary>
	/// Every call invokes the builder again, so it returns a fresh Cutscene with actors read at
	/// that moment. An unregistered key yields null, and data is ignored. For example,
	/// "csc_001_005" runs GetCutscene001_005.
	/// </summary>
	protected override Cutscene BuildCutscene (string key, object data = null) {
		return cutscenesBuilders.ContainsKey(key) ? cutscenesBuilders[key].Invoke() : null;
	}

	/// <summary>
	/// Each actor property reads MainSceneHandler's scene config on every access and casts it to
	/// Sc001SceneConfig. Sc015SceneConfig passes this cast because it derives from that type, while
	/// any unrelated config type throws InvalidCastException.
	/// </summary>
	Sc001ReceptionistBehaviour Receptionist { 
		get { return ((Sc001SceneConfig)MainSceneHandler.Instance.SceneConfig).Receptionist; }
	}

	Sc001MainCharacterBehaviour MainCharacter { 
		get { return ((Sc001SceneConfig)MainSceneHandler.Instance.SceneConfig).MainCharacter; }
	}

	Sc001GuiderBehaviour Guider { 
		get { return ((Sc001SceneConfig)MainSceneHandler.Instance.SceneConfig).Guider; }
	}

	Sc001BookBehaviour Book { 
		get { return ((Sc001SceneConfig)MainSceneHandler.Instance.SceneConfig).Book; }
	}

	Sc001PlatformBehaviour Platform { 
		get { return ((Sc001SceneConfig)MainSceneHandler.Instance.SceneConfig).Platform; }
	}

	Sc001BarrierBehaviour Barrier { 
		get { return ((Sc001SceneConfig)MainSceneHandler.Instance.SceneConfig).Barrier; }
	}

	/// <summary>
	/// Unlike the other properties, this one needs the config to be a Sc015SceneConfig
	/// specifically.
	/// </summary>
	Sc015EndScreen EndScreen { 
		get { return ((Sc015SceneConfig)MainSceneHandler.Instance.SceneConfig).EndScreen; }
	}



	/// <summary>
	/// Dictionary.Add throws ArgumentException on a duplicate key, so each registered constant must
	/// hold a distinct value.
	/// </summary>
	void Awake() {
		cutscenesBuilders = new Dictionary<object, BuildScene>();
		cutscenesBuilders.Add(CUTSCENE_001_001, GetCutscene001_001);
		cutscenesBuilders.Add(CUTSCENE_001_002, GetCutscene001_002);
		cutscenesBuilders.Add(CUTSCENE_001_003, GetCutscene001_003);
		cutscenesBuilders.Add(CUTSCENE_001_004, GetCutscene001_004);
		cutscenesBuilders.Add(CUTSCENE_001_005, GetCutscene001_005);
		cutscenesBuilders.Add(CUTSCENE_001_006, GetCutscene001_006);
		cutscenesBuilders.Add(CUTSCENE_001_007, GetCutscene001_007);
		cutscenesBuilders.Add(CUTSCENE_001_008, GetCutscene001_008);
		cutscenesBuilders.Add(CUTSCENE_001_009, GetCutscene001_009);
		cutscenesBuilders.Add(CUTSCENE_001_010, GetCutscene001_010);
		cutscenesBuilders.Add(CUTSCENE_001_011, GetCutscene001_011);
	}

	/// <summary>
	/// Parameterless factory type. Each registered method builds a new action list and Cutscene on
	/// every call.
	/// </summary>
	delegate Cutscene BuildScene();

	/// <summary>
	/// Places the Receptionist through the scene config's Mover and opens the chat frame for Jeremy
	/// and the Receptionist, who alternate three lines each. It then reopens the frame for Jeremy
	/// and Onega for a Guider and main character exchange, followed by a long run of Guider lines.
	/// It ends by passing GAME1 to the scene config.
	/// </summary>
	Cutscene GetCutscene001_001 (){
		ChatFrameBehaviour frame = MainSceneHandler.Instance.Chat;
		// The second chat frame entry swaps the other speaker from Receptionist to Onega without a
		// HIDE in between. Inserting a line means placing it between the entries it should follow
		// and precede.
		List<ActionParametered> actions =  new List<ActionParametered>{
			new ActionParametered(Receptionist,MainSceneHandler.Instance.SceneConfig.Mover, Receptionist),
			new ActionParametered(frame,frame, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy,BabelConsts.CHARACTERS.Receptionist, false,false)),
			new ActionParametered(Receptionist, Receptionist,Sc001ReceptionistBehaviour.ACTIONN_KEY.CHAT1),
			new ActionParametered(MainCharacter, MainCharacter,Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT1),
			new ActionParametered(Receptionist, Receptionist,Sc001ReceptionistBehaviour.ACTIONN_KEY.CHAT2),
			new ActionParametered(MainCharacter, MainCharacter,Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT2),
			new ActionParametered(Receptionist, Receptionist,Sc001ReceptionistBehaviour.ACTIONN_KEY.CHAT3),
			new ActionParametered(MainCharacter, MainCharacter,Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT3),
			new ActionParametered(frame, frame,new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy,BabelConsts.CHARACTERS.Onega,false,true)),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT1),
			new ActionParametered(MainCharacter, MainCharacter,Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT4),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT2),
			new ActionParametered(MainCharacter, MainCharacter,Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT5),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT3),
			new ActionParametered(MainCharacter, MainCharacter,Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT6),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT4),
			new ActionParametered(MainCharacter, MainCharacter,Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT7),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT5),
			new ActionParametered(MainCharacter, MainCharacter,Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT8),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT6),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT7),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT8),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT9),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT10),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT11),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT12),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT13),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT14),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT15),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT16),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT17),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT18),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT19),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT20),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT21),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT22),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT23),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT24),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT25),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT26),
			new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, Sc001SceneConfig.ACTIONN_KEY.GAME1),
		};
		// The last argument is true here, as in every builder except GetCutscene001_007.
		return new Cutscene(CUTSCENE_001_001, actions,true);
	}

	/// <summary>
	/// Shows the chat frame with Onega, plays Guider line CHAT27, then passes GAME2 to the scene
	/// config.
	/// </summary>
	Cutscene GetCutscene001_002 (){
		ChatFrameBehaviour frame = MainSceneHandler.Instance.Chat;
		return new Cutscene(CUTSCENE_001_002, new List<ActionParametered>{
			new ActionParametered(frame,frame, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy,BabelConsts.CHARACTERS.Onega,false)),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT27),
			new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, Sc001SceneConfig.ACTIONN_KEY.GAME2),
		},true);
	}

	/// <summary>
	/// Records SC001_INTRO, cast to int, through the scene config before the Guider's CHAT28 line
	/// is spoken, then hides the frame.
	/// </summary>
	Cutscene GetCutscene001_003 (){
		ChatFrameBehaviour frame = MainSceneHandler.Instance.Chat;
		return new Cutscene(CUTSCENE_001_003, new List<ActionParametered>{
			new ActionParametered(frame,frame, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy,BabelConsts.CHARACTERS.Onega,false)),
			new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)BabelConsts.ACHIEVEMENTS.SC001_INTRO),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT28),
			new ActionParametered(frame, frame,ChatFrameBehaviour.ACTIONN_KEY.HIDE),
		},true);
	}

	/// <summary>
	/// Moves the Book through the Mover, sends the Book null as its data, then hides the chat
	/// frame, which this builder never shows.
	/// </summary>
	Cutscene GetCutscene001_004 (){
		ChatFrameBehaviour frame = MainSceneHandler.Instance.Chat;
		return new Cutscene(CUTSCENE_001_004, new List<ActionParametered>{
			new ActionParametered(Book,MainSceneHandler.Instance.SceneConfig.Mover, Book),
			new ActionParametered(Book,Book,null),
			new ActionParametered(frame, frame,ChatFrameBehaviour.ACTIONN_KEY.HIDE),
		},true);
	}

	/// <summary>
	/// The first show call sets the Receptionist as speaker for a single line. A second show call
	/// switches to Onega for Guider lines CHAT29 to CHAT39 before the frame is hidden.
	/// </summary>
	Cutscene GetCutscene001_005 (){
		ChatFrameBehaviour frame = MainSceneHandler.Instance.Chat;
		return new Cutscene(CUTSCENE_001_005, new List<ActionParametered>{
			new ActionParametered(frame, frame, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy,BabelConsts.CHARACTERS.Receptionist, false,true)),
			new ActionParametered(Receptionist, Receptionist, Sc001ReceptionistBehaviour.ACTIONN_KEY.CHAT4),
			new ActionParametered(frame, frame, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy,BabelConsts.CHARACTERS.Onega, false,false)),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT29),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT30),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT31),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT32),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT33),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT34),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT35),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT36),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT37),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT38),
			new ActionParametered(Guider, Guider,Sc001GuiderBehaviour.ACTIONN_KEY.CHAT39),
			new ActionParametered(frame, frame, ChatFrameBehaviour.ACTIONN_KEY.HIDE),
		},true);
	}

	/// <summary>
	/// Moves the Receptionist again and starts GAME3, with no chat frame steps.
	/// </summary>
	Cutscene GetCutscene001_006 (){
		return new Cutscene(CUTSCENE_001_006, new List<ActionParametered>{
			new ActionParametered(Receptionist, MainSceneHandler.Instance.SceneConfig.Mover, Receptionist),
			new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, Sc001SceneConfig.ACTIONN_KEY.GAME3),
		},true);
	}
	/// <summary>
	/// Records SC001_GAME3, hides the chat and adds two items to the persistent store. It then
	/// makes the Receptionist disappear, moves the Barrier and makes the Barrier disappear. This is
	/// the only builder that passes false as the last Cutscene argument.
	/// </summary>
	Cutscene GetCutscene001_007 (){
		ChatFrameBehaviour frame = MainSceneHandler.Instance.Chat;
		return new Cutscene(CUTSCENE_001_007, new List<ActionParametered>{
			new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)BabelConsts.ACHIEVEMENTS.SC001_GAME3),
			new ActionParametered(frame, frame, ChatFrameBehaviour.ACTIONN_KEY.HIDE),
			new ActionParametered(MainSceneHandler.Instance.Persistent, MainSceneHandler.Instance.Persistent, new PersistentParameters(PersistentParameters.PersistentAction.Add, BabelConsts.ITEM.TELETRANSPORT_CLUE_AND_CLIP)),
			new ActionParametered(MainSceneHandler.Instance.Persistent, MainSceneHandler.Instance.Persistent, new PersistentParameters(PersistentParameters.PersistentAction.Add, BabelConsts.ITEM.INFO_CARD)),
			new ActionParametered(Receptionist, Receptionist, Sc001ReceptionistBehaviour.ACTIONN_KEY.DISAPPEAR),
			new ActionParametered(Barrier, MainSceneHandler.Instance.SceneConfig.Mover, Barrier),
			new ActionParametered(Barrier, Barrier, Sc001BarrierBehaviour.ACTIONN_KEY.DISAPPEAR),
		},false);
	}

	/// <summary>
	/// Uses Add calls instead of an initializer, giving the same two-step list: move the Platform,
	/// then show it.
	/// </summary>
	Cutscene GetCutscene001_008 (){
		List<ActionParametered> actions = new List<ActionParametered>();
		actions.Add(new ActionParametered(Platform, MainSceneHandler.Instance.SceneConfig.Mover, Platform));
		actions.Add(new ActionParametered(Platform, Platform, Sc001PlatformBehaviour.PlatformAction.SHOW));
		return new Cutscene(CUTSCENE_001_008, actions,true);
	}

	/// <summary>
	/// Records SC001_COMPLETE, removes an item, waits, hides the Platform, waits again, then hands
	/// the scene config's NextScene to MainSceneHandler. Each ActionWaiter sits in the same list as
	/// the other steps and is built with MainSceneHandler.Instance and 1.
	/// </summary>
	Cutscene GetCutscene001_009 (){
		return new Cutscene(CUTSCENE_001_009, new List<ActionParametered>{
			new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)BabelConsts.ACHIEVEMENTS.SC001_COMPLETE),
			new ActionParametered(MainSceneHandler.Instance.Persistent, MainSceneHandler.Instance.Persistent, new PersistentParameters(PersistentParameters.PersistentAction.Remove, BabelConsts.ITEM.TELETRANSPORT_CLUE)),
			new ActionWaiter(MainSceneHandler.Instance, 1),
			new ActionParametered(Platform,Platform, Sc001PlatformBehaviour.PlatformAction.HIDE),
			new ActionWaiter(MainSceneHandler.Instance, 1),
			new ActionParametered(MainSceneHandler.Instance, MainSceneHandler.Instance, MainSceneHandler.Instance.SceneConfig.NextScene)
		},true);
	}

	/// <summary>
	/// A single step that moves the Barrier through the Mover, with no disappearance afterwards.
	/// </summary>
	Cutscene GetCutscene001_010 (){
		return new Cutscene(CUTSCENE_001_010, new List<ActionParametered>{
			new ActionParametered(Barrier, MainSceneHandler.Instance.SceneConfig.Mover, Barrier),
		},true);
	}

	/// <summary>
	/// A monologue: the null second speaker leaves that side empty.
	/// </summary>
	Cutscene GetCutscene001_011 (){
		// The main character speaks CHAT10 to CHAT12 alone. The frame is hidden before
		// SC001_FIRST_RECEPTION is recorded.
		ChatFrameBehaviour frame = MainSceneHandler.Instance.Chat;
		List<ActionParametered> actions =  new List<ActionParametered>{
			new ActionParametered(frame,frame, new ChatFrameShowParameters( BabelConsts.CHARACTERS.Jeremy, null)),
			new ActionParametered(MainCharacter, MainCharacter,Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT10),
			new ActionParametered(MainCharacter, MainCharacter,Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT11),
			new ActionParametered(MainCharacter, MainCharacter,Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT12),
			new ActionParametered(frame,frame,ChatFrameBehaviour.ACTIONN_KEY.HIDE),
			new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)BabelConsts.ACHIEVEMENTS.SC001_FIRST_RECEPTION),
		};
		return new Cutscene(CUTSCENE_001_011, actions,true);
	}
}
