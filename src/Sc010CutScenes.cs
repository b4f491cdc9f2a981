/*
 * Builds this scene's cutscenes by key. Awake maps each constant to a builder, and BuildCutscene
 * runs that builder with the caller's data or returns null for an unknown key. Every builder
 * returns a Cutscene holding an ordered list of actions, each with a sender, a target and the data
 * passed to that target. A walk step targets the scene config's Mover, with the object to walk to
 * as its data. The private properties fetch scene objects when a cutscene is built, so each
 * cutscene uses the objects present at that moment.
 */
using System.Collections.Generic;

using UnityEngine;

using SC010 = Sc010SceneConfig;

public class Sc010CutScenes : CutsceneBehaviour {
	#region constants
	public const string CUTSCENE001 = "csc_010_001";

	public const string CUTSCENE002 = "csc_010_002";
	public const string CUTSCENE003 = "csc_010_003";
	public const string CUTSCENE004 = "csc_010_004";
	public const string CUTSCENE005 = "csc_010_005";
	public const string CUTSCENE006 = "csc_010_006";
	public const string CUTSCENE007 = "csc_010_007";
	public const string CUTSCENE008 = "csc_010_008";
	public const string CUTSCENE009 = "csc_010_009";
	#endregion
	#region typedefs
	private delegate Cutscene BuildScene( object data = null );
	#endregion
	#region fields
	/// <summary>
	/// Filled once in Awake. Calling BuildCutscene before Awake would find it null.
	/// </summary>
	private Dictionary<object, BuildScene> cutscenesBuilders;
	#endregion
	#region constructors
	#endregion
	#region privateProperties
	/// <summary>
	/// Each of these properties casts the current scene config, and the cast throws if it is not an
	/// Sc010SceneConfig.
	/// </summary>
	private Sc010MainCharacterBehaviour MainCharacter {
		get {
			return ( (Sc010SceneConfig) MainSceneHandler.Instance.SceneConfig ).MainCharacter;
		}
	}

	private Sc010DoorBehaviour Door01 {
		get {
			return ( (Sc010SceneConfig) MainSceneHandler.Instance.SceneConfig ).Door01;
		}
	}

	private Sc010SignBehaviour Sign {
		get {
			return ( (Sc010SceneConfig) MainSceneHandler.Instance.SceneConfig ).Sign;
		}
	}

	private Sc010PaperBehaviour Paper {
		get {
			return ( (Sc010SceneConfig) MainSceneHandler.Instance.SceneConfig ).Paper;
		}
	}

	private Sc010OldManBehaviour OldmanBehaviour {
		get {
			return ( (Sc010SceneConfig) MainSceneHandler.Instance.SceneConfig ).OldmanBehaviour;
		}
	}

	private Sc010FalseWall FalseWall {
		get {
			return ( (Sc010SceneConfig) MainSceneHandler.Instance.SceneConfig ).FalsWall;
		}
	}
	#endregion
	#region publicMethods
	override protected Cutscene BuildCutscene( string key, object data = null ) {
		return cutscenesBuilders.ContainsKey( key ) ? cutscenesBuilders[key]( data ) : null;
	}
	#endregion
	#region privateMethods
	private void Awake() {
		this.cutscenesBuilders = new Dictionary<object, BuildScene>() {
			{ CUTSCENE001, GetCutscene001 },
			{ CUTSCENE002, GetCutscene002 },
			{ CUTSCENE003, GetCutscene003 },
			{ CUTSCENE004, GetCutscene004 },
			{ CUTSCENE005, GetCutscene005 },
			{ CUTSCENE006, GetCutscene006 },
			{ CUTSCENE007, GetCutscene007 },
			{ CUTSCENE008, GetCutscene008 },
			{ CUTSCENE009, GetCutscene009 },
		};

	}

	private Cutscene GetCutscene001( object data ) {
		// data must be the clicked door; Sc010DoorBehaviour.OnClick passes itself. The walk runs
		// first, and the door's own action then loads its level.
		Sc010DoorBehaviour door1 = (Sc010DoorBehaviour) data;
		return new Cutscene( CUTSCENE001, new ActionParametered[]{
			new ActionParametered(	door1, MainSceneHandler.Instance.SceneConfig.Mover, door1 )
			,new ActionParametered( door1, door1, null )
		}, true );
	}
	private Cutscene GetCutscene002( object data ) {
		return new Cutscene( CUTSCENE002, new ActionParametered[]{
			new ActionParametered(	Sign, MainSceneHandler.Instance.SceneConfig.Mover, Sign )
			,new ActionParametered( Sign, Sign, null )
		}, true );
	}
	private Cutscene GetCutscene003( object data ) {
		ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
		// The chat opens with both speakers before the two lines and closes before the paper
		// falls. It then reopens with only the first speaker for CHAT5.
		return new Cutscene( CUTSCENE003, new ActionParametered[]{
			new ActionParametered( Paper, MainSceneHandler.Instance.SceneConfig.Mover, Paper ),
			new ActionParametered( this, OldmanBehaviour, Sc010OldManBehaviour.ACTIONS_KEY.SHOW ),
			new ActionParametered( this, chat, new ChatFrameShowParameters( BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.OldMan, false, false, true ) ),
			new ActionParametered( this, OldmanBehaviour, Sc010OldManBehaviour.ACTIONS_KEY.CHAT1 ),
			new ActionParametered( this, MainCharacter, Sc010MainCharacterBehaviour.ACTIONS_KEY.CHAT1 ),
			new ActionParametered( this, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE ),
			new ActionParametered( this, Paper, Sc010PaperBehaviour.ACTIONN_KEY.Fall ),
			new ActionParametered( this, chat, new ChatFrameShowParameters( BabelConsts.CHARACTERS.Jeremy, null, false, false, true ) ),
			new ActionParametered( this, MainCharacter, Sc010MainCharacterBehaviour.ACTIONS_KEY.CHAT5 ),
			new ActionParametered( this, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE )
		}, true );
	}
	private Cutscene GetCutscene004( object data ) {
		// Walks to the paper, then picks it up.
		return new Cutscene( CUTSCENE004, new ActionParametered[]{
			new ActionParametered( this, MainSceneHandler.Instance.SceneConfig.Mover, Paper ),
			new ActionParametered( this, Paper, Sc010PaperBehaviour.ACTIONN_KEY.Pick )
		}, true);
				
	}
	private Cutscene GetCutscene005( object data ) {
		ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
		// This pattern is shared with 006 and 007, which differ only in the line spoken: open the
		// chat for one speaker, speak, then hide it.
		return new Cutscene( CUTSCENE005, new ActionParametered[]{
			new ActionParametered( chat, chat, new ChatFrameShowParameters( BabelConsts.CHARACTERS.Jeremy, null, false, false, true ) ),
			new ActionParametered( MainCharacter, MainCharacter, Sc010MainCharacterBehaviour.ACTIONS_KEY.CHAT2 ),
			new ActionParametered( chat, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE ),
		}, true );
	}
	private Cutscene GetCutscene006( object data ) {
		ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
		return new Cutscene( CUTSCENE006, new ActionParametered[]{
			new ActionParametered( chat, chat, new ChatFrameShowParameters( BabelConsts.CHARACTERS.Jeremy, null, false, false, true ) ),
			new ActionParametered( MainCharacter, MainCharacter, Sc010MainCharacterBehaviour.ACTIONS_KEY.CHAT3 ),
			new ActionParametered( chat, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE ),
		}, true );
	}
	private Cutscene GetCutscene007( object data ) {
		ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
		return new Cutscene( CUTSCENE007, new ActionParametered[]{
			new ActionParametered( chat, chat, new ChatFrameShowParameters( BabelConsts.CHARACTERS.Jeremy, null, false, false, true ) ),
			new ActionParametered( MainCharacter, MainCharacter, Sc010MainCharacterBehaviour.ACTIONS_KEY.CHAT4 ),
			new ActionParametered( chat, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE ),
		}, true );
	}
	private Cutscene GetCutscene008( object data ) {
		// data passes unchanged to the chat frame, which in the other cutscenes receives show
		// parameters or HIDE. Game1 then runs with null data.
		Sc010SceneConfig sceneConfig = (Sc010SceneConfig) MainSceneHandler.Instance.SceneConfig;
		ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
		return new Cutscene( CUTSCENE008, new ActionParametered[]{
			new ActionParametered( chat, chat, data ),
			new ActionParametered( sceneConfig.Game1, sceneConfig.Game1, null ),
		}, true );
	}
	private Cutscene GetCutscene009( object data ) {
		// data is the FalseWallAction chosen by Sc010FalseWall. After the walk to the wall, the
		// wall's DoIt receives it unchanged.
		return new Cutscene( CUTSCENE009, new ActionParametered[]{
			new ActionParametered(	this, MainSceneHandler.Instance.SceneConfig.Mover, FalseWall )
			,new ActionParametered( this, FalseWall, data )
		}, true );

	}
	#endregion

}
