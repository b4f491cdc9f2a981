/*
 * Maps nineteen string keys to builders that each assemble a Cutscene from steps. In most steps
 * the second argument is the object acted on (the Mover, the chat frame, a character, the scene
 * config or the persistent store), and the third argument is its data. Awake fills the table, and
 * the BuildCutscene override looks a key up and passes on the caller's data, or returns null for
 * an unknown key. The character and config properties re-read
 * MainSceneHandler.Instance.SceneConfig on every call. Builders 012, 016 and 018 reuse the step
 * lists of 011 and 019.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sc008CutScenes : CutsceneBehaviour
{
	public const string CUTSCENE001 = "csc_008_001";
	public const string CUTSCENE002 = "csc_008_002";
	public const string CUTSCENE003 = "csc_008_003";
	public const string CUTSCENE004 = "csc_008_004";
	public const string CUTSCENE005 = "csc_008_005";
	public const string CUTSCENE006 = "csc_008_006";
	public const string CUTSCENE007 = "csc_008_007";
	public const string CUTSCENE008 = "csc_008_008";
	public const string CUTSCENE009 = "csc_008_009";
	public const string CUTSCENE010 = "csc_008_010";
	public const string CUTSCENE011 = "csc_008_011";
	public const string CUTSCENE012 = "csc_008_012";
	public const string CUTSCENE013 = "csc_008_013";
	public const string CUTSCENE014 = "csc_008_014";
	public const string CUTSCENE015 = "csc_008_015";
	public const string CUTSCENE016 = "csc_008_016";
	public const string CUTSCENE017 = "csc_008_017";
	public const string CUTSCENE018 = "csc_008_018";
	public const string CUTSCENE019 = "csc_008_019";


	/// <summary>
	/// Keys are the CUTSCENE strings typed as object. String value equality still lets lookups with
	/// an equal key string succeed.
	/// </summary>
	Dictionary<object,BuildScene> cutscenesBuilders;
	delegate Cutscene BuildScene(object data);

	public Sc008CutScenes()
	{}

	/// <summary>
	/// Valid only after Awake has created the table. The builder runs on every request, so each
	/// call returns a newly assembled step list.
	/// </summary>
	protected override Cutscene BuildCutscene (string key, object data = null)
	{
		return cutscenesBuilders.ContainsKey (key) ? cutscenesBuilders[key] (data) : null;
	}

	Sc008SceneConfig config
	{
		get{ return (Sc008SceneConfig)MainSceneHandler.Instance.SceneConfig;}
	}

	ChatFrameBehaviour chat
	{
		get{ return MainSceneHandler.Instance.Chat; }
	}

	/// <summary>
	/// This accessor and those around it cast the scene config on every read. Using them in a scene
	/// whose config is not an Sc008SceneConfig throws InvalidCastException.
	/// </summary>
	Sc008MainCharacterBehaviour MainCharacter
	{
		get { return ((Sc008SceneConfig)MainSceneHandler.Instance.SceneConfig).MainCharacter; }
	}
	Sc008ElevatorBehaviour Elevator
	{
		get { return ((Sc008SceneConfig)MainSceneHandler.Instance.SceneConfig).Elevator; }
	}

	Sc008PileBehaviour Pile
	{
		get { return ((Sc008SceneConfig)MainSceneHandler.Instance.SceneConfig).Pile; }
	}

	Sc008OldManBehaviour OldMan
	{
		get { return ((Sc008SceneConfig)MainSceneHandler.Instance.SceneConfig).OldMan; }
	}

	Sc008RobotBehaviour Robot
	{
		get { return ((Sc008SceneConfig)MainSceneHandler.Instance.SceneConfig).Robot; }
	}
	SpeakerConfig OldManSpeaker
	{
		get { return ((Sc008SceneConfig)MainSceneHandler.Instance.SceneConfig).OldManSpeaker; }
	}

	Sc008Game001 Game1
	{
		get { return ((Sc008SceneConfig)MainSceneHandler.Instance.SceneConfig).Game1; }
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so each CUTSCENE constant must stay distinct. A
	/// key with no entry here makes BuildCutscene return null.
	/// </summary>
	void Awake ()
	{
		cutscenesBuilders = new Dictionary<object,BuildScene> ();
		cutscenesBuilders.Add (CUTSCENE001, GetCutscene001);
		cutscenesBuilders.Add (CUTSCENE002, GetCutscene002);
		cutscenesBuilders.Add (CUTSCENE003, GetCutscene003);
		cutscenesBuilders.Add (CUTSCENE004, GetCutscene004);
		cutscenesBuilders.Add (CUTSCENE005, GetCutscene005);
		cutscenesBuilders.Add (CUTSCENE006, GetCutscene006);
		cutscenesBuilders.Add (CUTSCENE007, GetCutscene007);
		cutscenesBuilders.Add (CUTSCENE008, GetCutscene008);
		cutscenesBuilders.Add (CUTSCENE009, GetCutscene009);
		cutscenesBuilders.Add (CUTSCENE010, GetCutscene010);
		cutscenesBuilders.Add (CUTSCENE011, GetCutscene011);
		cutscenesBuilders.Add (CUTSCENE012, GetCutscene012);
		cutscenesBuilders.Add (CUTSCENE013, GetCutscene013);
		cutscenesBuilders.Add (CUTSCENE014, GetCutscene014);
		cutscenesBuilders.Add (CUTSCENE015, GetCutscene015);
		cutscenesBuilders.Add (CUTSCENE016, GetCutscene016);
		cutscenesBuilders.Add (CUTSCENE017, GetCutscene017);
		cutscenesBuilders.Add (CUTSCENE018, GetCutscene018);
		cutscenesBuilders.Add (CUTSCENE019, GetCutscene019);
	}

	/// <summary>
	/// Ignores data: the Mover gets Elevator, then Elevator runs with its TO_PUZZLE key.
	/// </summary>
	Cutscene GetCutscene001 (object data)
	{
		return new Cutscene (CUTSCENE001, new ActionParametered[] {
			new ActionParametered (this, MainSceneHandler.Instance.SceneConfig.Mover, Elevator),
			new ActionParametered (Elevator, Elevator, Sc008ElevatorBehaviour.ACTIONS_KEY.TO_PUZZLE),
		});
	}
	/// <summary>
	/// The Mover gets Pile and Pile runs, then the SC008_PILE_DOWN achievement goes to the scene
	/// config as an int. Finally the chat opens for Jeremy alone, MainCharacter plays CHAT3 and the
	/// chat is hidden.
	/// </summary>
	Cutscene GetCutscene002 (object data)
	{
		return new Cutscene (CUTSCENE002, new ActionParametered[] {
			new ActionParametered (this, MainSceneHandler.Instance.SceneConfig.Mover, Pile),
			new ActionParametered (this, Pile, null),
			
			new ActionParametered (this, MainSceneHandler.Instance.SceneConfig, (int)BabelConsts.ACHIEVEMENTS.SC008_PILE_DOWN),
			
			new ActionParametered (this, chat, new ChatFrameShowParameters (BabelConsts.CHARACTERS.Jeremy, null, false, false, true)),
			new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT3),
			new ActionParametered (this, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE)

		});
	}

	/// <summary>
	/// data must be the clicked Sc008DoorBehaviour, which its OnClick passes as itself; any other
	/// type throws InvalidCastException. The door's own step, run with null data, chooses between
	/// cutscene 009 and loading NextLevel.
	/// </summary>
	Cutscene GetCutscene003 (object data)
	{
		Sc008DoorBehaviour door = (Sc008DoorBehaviour)data;
		return new Cutscene (CUTSCENE003, new ActionParametered[] {
			new ActionParametered (door, MainSceneHandler.Instance.SceneConfig.Mover, door),
			new ActionParametered (door, door, null)
		});
	}
	/// <summary>
	/// Gives OldMan to the Mover, then sends GAME1 to the scene config. GAME1 is passed as the
	/// ACTIONN_KEY enum, while REPORT keys elsewhere are cast to int; the boxed types differ, so
	/// keep each form when copying a step. Builder 006 has the same steps but uses this as the
	/// first argument of the config step.
	/// </summary>
	Cutscene GetCutscene004 (object data)
	{
		return new Cutscene (CUTSCENE004, new ActionParametered[] {
			new ActionParametered (OldMan, MainSceneHandler.Instance.SceneConfig.Mover, OldMan),
			new ActionParametered (MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, Sc008SceneConfig.ACTIONN_KEY.GAME1)
		});
	}

	/// <summary>
	/// Dialogue with OldMan: the chat opens with OldManSpeaker as second speaker for CHAT1 and then
	/// closes. OldMan then disappears and the elevator opens. The chat reopens with a null second
	/// speaker for Jeremy's CHAT1, then hides.
	/// </summary>
	Cutscene GetCutscene005 (object data)
	{
		return new Cutscene (CUTSCENE005, new ActionParametered[] {
			new ActionParametered (OldMan, MainSceneHandler.Instance.SceneConfig.Mover, OldMan),
			new ActionParametered (chat, chat, new ChatFrameShowParameters (BabelConsts.CHARACTERS.Jeremy, OldManSpeaker, false, false, true)),
			new ActionParametered (OldMan, OldMan, Sc008OldManBehaviour.ACTIONS_KEY.CHAT1),
			new ActionParametered (chat, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE),
			new ActionParametered (OldMan, OldMan, Sc008OldManBehaviour.ACTIONS_KEY.DISAPPEAR),
			new ActionParametered (Elevator, Elevator, Sc008ElevatorBehaviour.ACTIONS_KEY.OPEN),
			new ActionParametered (chat, chat, new ChatFrameShowParameters (BabelConsts.CHARACTERS.Jeremy, null, false, false, true)),
			new ActionParametered (MainCharacter, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT1),
			new ActionParametered (this, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE)
		});

	}

	Cutscene GetCutscene006 (object data)
	{
		return new Cutscene (CUTSCENE006, new ActionParametered[] {
			new ActionParametered (OldMan, MainSceneHandler.Instance.SceneConfig.Mover, OldMan),
			new ActionParametered (this, MainSceneHandler.Instance.SceneConfig, Sc008SceneConfig.ACTIONN_KEY.GAME1)
		});
	}

	Cutscene GetCutscene007 (object data)
	{
		// The cast of data below throws InvalidCastException for any type other than
		// ActionParametered.
		List<ActionParametered> actionList = new List<ActionParametered> ();
		// Data must be a ready-made ActionParametered; it runs first, then the quiz goes on
		// (Sc008Game001.DoIt).
		actionList.Add ((ActionParametered)data);
		actionList.Add (new ActionParametered (this, Game1, null));
		return new Cutscene (CUTSCENE007, actionList);
	}

	/// <summary>
	/// Adds PUZZLE_FIXED with the Persistent store as the step's target; builder 010 removes the
	/// same item.
	/// </summary>
	Cutscene GetCutscene008 (object data)
	{
		List<ActionParametered> actionList = new List<ActionParametered> ();
		actionList.Add (new ActionParametered (this, MainSceneHandler.Instance.Persistent, new PersistentParameters (PersistentParameters.PersistentAction.Add, BabelConsts.ITEM.PUZZLE_FIXED)));
		return new Cutscene (CUTSCENE008, actionList);
	}

	/// <summary>
	/// Sc008DoorBehaviour.DoIt plays this when the config's PuzzleOwned is set. It shows Jeremy's
	/// CHAT2 line in a chat frame that is hidden afterwards.
	/// </summary>
	Cutscene GetCutscene009 (object data)
	{
		List<ActionParametered> actionList = new List<ActionParametered> ();
		actionList.Add (new ActionParametered (this, chat, new ChatFrameShowParameters (BabelConsts.CHARACTERS.Jeremy, null, false, false, true)));
		actionList.Add (new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT2));
		actionList.Add (new ActionParametered (this, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE));
		return new Cutscene (CUTSCENE009, actionList);
	}

	/// <summary>
	/// Sends REPORT26 to the config as an int and removes the PUZZLE_FIXED item that 008 adds. It
	/// then gives Elevator to the Mover and closes the elevator.
	/// </summary>
	Cutscene GetCutscene010 (object data)
	{
		List<ActionParametered> actionList = new List<ActionParametered> ();
		//show #26
		actionList.Add (new ActionParametered (MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)Sc008SceneConfig.ACTIONN_KEY.REPORT26));
		actionList.Add (new ActionParametered (this, MainSceneHandler.Instance.Persistent, new PersistentParameters (PersistentParameters.PersistentAction.Remove, BabelConsts.ITEM.PUZZLE_FIXED)));
		actionList.Add (new ActionParametered (this, MainSceneHandler.Instance.SceneConfig.Mover, Elevator));
		actionList.Add (new ActionParametered (this, Elevator, Sc008ElevatorBehaviour.ACTIONS_KEY.CLOSE));
		return new Cutscene (CUTSCENE010, actionList);
	}

	/// <summary>
	/// Base of 012 and 016: the Mover gets Pile, an ActionWaiter waits on Robot with 0.1f, the
	/// Mover gets Robot, then MainCharacter does KICK. Non-null data must implement
	/// IActionParametered and is appended as a fifth step run with null data; with null data the
	/// list has four steps.
	/// </summary>
	Cutscene GetCutscene011 (object data)
	{
		List<ActionParametered> actionList = new List<ActionParametered> ();
		actionList.Add (new ActionParametered (this, MainSceneHandler.Instance.SceneConfig.Mover, Pile));
		actionList.Add (new ActionWaiter (Robot, 0.1f));
		actionList.Add (new ActionParametered (this, MainSceneHandler.Instance.SceneConfig.Mover, Robot));
		actionList.Add (new ActionParametered (MainCharacter, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.KICK));		
		if (data != null)
		{

			actionList.Add (new ActionParametered (this, (IActionParametered)data, null));		
		}
		return new Cutscene (CUTSCENE011, actionList);
	}

	Cutscene GetCutscene012 (object data)
	{
		// cut011 is built fresh here and then dropped, so appending to its Actions changes no
		// other cutscene. The result is 011's four steps plus the four added below, eight in all,
		// under key 012.
		Cutscene cut011 = GetCutscene011 (null);
		List<ActionParametered> actions = cut011.Actions;
		actions.Add (new ActionParametered (MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)Sc008SceneConfig.ACTIONN_KEY.REPORT28));
		actions.Add (new ActionParametered (this, chat, new ChatFrameShowParameters (BabelConsts.CHARACTERS.Jeremy, null, false, false, true)));
		actions.Add (new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT4));
		actions.Add (new ActionParametered (this, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE));
		return new Cutscene (CUTSCENE012, actions);
	}

	/// <summary>
	/// The Mover gets Robot, then the config runs GAME_KICK; builders 014 and 017 follow the same
	/// pattern with GAME_ROBOT_CHAT.
	/// </summary>
	Cutscene GetCutscene013 (object data)
	{
		List<ActionParametered> actions = new List<ActionParametered> ();
		actions.Add (new ActionParametered (this, MainSceneHandler.Instance.SceneConfig.Mover, Robot));
		actions.Add (new ActionParametered (MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, Sc008SceneConfig.ACTIONN_KEY.GAME_KICK));
		return new Cutscene (CUTSCENE013, actions);
	}

	Cutscene GetCutscene014 (object data)
	{
		List<ActionParametered> actions = new List<ActionParametered> ();
		actions.Add (new ActionParametered (this, MainSceneHandler.Instance.SceneConfig.Mover, Robot));
		actions.Add (new ActionParametered (MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, Sc008SceneConfig.ACTIONN_KEY.GAME_ROBOT_CHAT));
		return new Cutscene (CUTSCENE014, actions);
	}

	/// <summary>
	/// Scripted exchange between Jeremy and Robot that ends by sending REPORT29 to the config as an
	/// int.
	/// </summary>
	Cutscene GetCutscene015 (object data)
	{
		List<ActionParametered> actions = new List<ActionParametered> ();	

		// present and past differ only in the last flag, and each is one shared instance reused by
		// every chat step that switches to it. The chat switches to present before each of
		// MainCharacter's CHAT7, CHAT9, CHAT11 and CHAT13, and back to past after each of them.
		ChatFrameShowParameters present = new ChatFrameShowParameters (BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Robot, false, false, false);
		ChatFrameShowParameters past = new ChatFrameShowParameters (BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Robot, false, false, true);

		actions.Add (new ActionParametered (this, MainSceneHandler.Instance.SceneConfig.Mover, Robot));
		actions.Add (new ActionParametered (this, chat, past));
		actions.Add (new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT5));
		actions.Add (new ActionParametered (this, Robot, Sc008RobotBehaviour.ACTIONS_KEY.CHAT4));
		actions.Add (new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT6));
		actions.Add (new ActionParametered (this, chat, present));
		actions.Add (new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT7));
		actions.Add (new ActionParametered (this, chat, past));
		actions.Add (new ActionParametered (this, Robot, Sc008RobotBehaviour.ACTIONS_KEY.CHAT5));
		actions.Add (new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT8));
		actions.Add (new ActionParametered (this, Robot, Sc008RobotBehaviour.ACTIONS_KEY.CHAT6));
		actions.Add (new ActionParametered (this, chat, present));
		actions.Add (new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT9));
		actions.Add (new ActionParametered (this, chat, past));
		actions.Add (new ActionParametered (this, Robot, Sc008RobotBehaviour.ACTIONS_KEY.CHAT7));
		actions.Add (new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT10));
		actions.Add (new ActionParametered (this, Robot, Sc008RobotBehaviour.ACTIONS_KEY.CHAT8));
		actions.Add (new ActionParametered (this, chat, present));
		actions.Add (new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT11));
		actions.Add (new ActionParametered (this, chat, past));
		actions.Add (new ActionParametered (this, Robot, Sc008RobotBehaviour.ACTIONS_KEY.CHAT9));
		actions.Add (new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT12));
		// Robot's CHAT11 plays here and CHAT10 comes later, so the order of these lines, not the
		// key numbers, sets the dialogue order.
		actions.Add (new ActionParametered (this, Robot, Sc008RobotBehaviour.ACTIONS_KEY.CHAT11));
		actions.Add (new ActionParametered (this, chat, present));
		actions.Add (new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT13));
		actions.Add (new ActionParametered (this, chat, past));
		actions.Add (new ActionParametered (this, Robot, Sc008RobotBehaviour.ACTIONS_KEY.CHAT10));
		actions.Add (new ActionParametered (this, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE));
		actions.Add (new ActionParametered (MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)Sc008SceneConfig.ACTIONN_KEY.REPORT29));		
		return new Cutscene (CUTSCENE015, actions);
	}

	/// <summary>
	/// Eight steps in all: 011's four (built with null data), REPORT30 as an int, a second
	/// Mover-gets-Robot step and KICK, then GAME_ROBOT_CHAT to the config.
	/// </summary>
	Cutscene GetCutscene016 (object data)
	{
		Cutscene cut011 = GetCutscene011 (null);
		List<ActionParametered> actions = cut011.Actions;
		//show 30
		actions.Add (new ActionParametered (MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)Sc008SceneConfig.ACTIONN_KEY.REPORT30));
		actions.Add (new ActionParametered (this, MainSceneHandler.Instance.SceneConfig.Mover, Robot));
		actions.Add (new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.KICK));
		actions.Add (new ActionParametered (this, MainSceneHandler.Instance.SceneConfig, Sc008SceneConfig.ACTIONN_KEY.GAME_ROBOT_CHAT));
		return new Cutscene (CUTSCENE016, actions);
	}

	/// <summary>
	/// Same steps as 014, except that this, not the scene config, is the first argument of the
	/// config step.
	/// </summary>
	Cutscene GetCutscene017 (object data)
	{
		List<ActionParametered> actions = new List<ActionParametered> ();
		actions.Add (new ActionParametered (this, MainSceneHandler.Instance.SceneConfig.Mover, Robot));
		actions.Add (new ActionParametered (this, MainSceneHandler.Instance.SceneConfig, Sc008SceneConfig.ACTIONN_KEY.GAME_ROBOT_CHAT));
		return new Cutscene (CUTSCENE017, actions);
	}

	/// <summary>
	/// Five steps: the REPORT31 step, then the four steps of 019, copied into this list by
	/// AddRange.
	/// </summary>
	Cutscene GetCutscene018 (object data)
	{
		List<ActionParametered> actions = new List<ActionParametered> ();
		//show 31		
		actions.Add (new ActionParametered (MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)Sc008SceneConfig.ACTIONN_KEY.REPORT31));
		actions.AddRange (GetCutscene019 (null).Actions);
		return new Cutscene (CUTSCENE018, actions);
	}

	/// <summary>
	/// The Mover gets Robot, then Jeremy's CHAT14 plays in a chat frame that is hidden afterwards;
	/// these steps also form the tail of 018.
	/// </summary>
	Cutscene GetCutscene019 (object data)
	{
		List<ActionParametered> actions = new List<ActionParametered> ();
		actions.Add (new ActionParametered (this, MainSceneHandler.Instance.SceneConfig.Mover, Robot));
		actions.Add (new ActionParametered (this, chat, new ChatFrameShowParameters (BabelConsts.CHARACTERS.Jeremy, null, false, false, true)));
		actions.Add (new ActionParametered (this, MainCharacter, Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT14));
		actions.Add (new ActionParametered (this, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE));
		return new Cutscene (CUTSCENE019,  actions);
	}
}
