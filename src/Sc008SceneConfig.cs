/*
 * Holds the inspector references to this scene's characters, props and game texts. It builds each
 * mini-game from its text asset on first use and dispatches cutscene actions by key to those
 * games. On Start it plays CUTSCENE008 if the elevator puzzle is completed but not yet sent and
 * the fixed puzzle item is not owned.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sc008SceneConfig : SceneConfig {
	#region typeDef
	/// <summary>
	/// Only GAME1, GAME_KICK and GAME_ROBOT_CHAT start a game in DoItParametered. The REPORT values
	/// carry explicit numbers and have no case there.
	/// </summary>
	public enum ACTIONN_KEY {
		GAME1,
		GAME_KICK,
		GAME_ROBOT_CHAT,
		REPORT26 = 26,
		REPORT28 = 28,
		REPORT29 = 29,
		REPORT30 = 30,
		REPORT31 = 31
	}
	#endregion
	#region fields
	public Sprite PictureJeremy;
	public Sprite PictureOldMan;

	public TextAsset Game1Text;
	public TextAsset GameKickText;
	public TextAsset GameRobotChatText;

	public Sc008MainCharacterBehaviour MainCharacter;
	public Sc008ElevatorBehaviour Elevator;
	public Sc008PileBehaviour Pile;
	public Sc008OldManBehaviour OldMan;
	public Sc008RobotBehaviour Robot;
	public SpeakerConfig OldManSpeaker;

	private Sc008Game001 game1;
	private Sc008GameKick gameKick;
	private Sc008GameChatRobot gameRobotChat;
	#endregion
	#region constructor
	#endregion
	#region publicProperties

	public bool PuzzleOwned {
		get {
			return MainSceneHandler.Instance.Persistent.Owned( BabelConsts.ITEM.PUZZLE_FIXED );
		}
	}

	/// <summary>
	/// Built from Game1Text on the first read and cached, so later reads return the same instance.
	/// GameKick and GameRobotChat follow the same pattern.
	/// </summary>
	public Sc008Game001 Game1 {
		get {
			if ( game1 == null ) {
				game1 = new Sc008Game001( Game1Text );
			}
			return game1;
		}
	}
	public Sc008GameKick GameKick {
		get {
			if ( gameKick == null ) {
				gameKick = new Sc008GameKick( GameKickText );
			}
			return gameKick;
		}
	}

	public Sc008GameChatRobot GameRobotChat {
		get {
			if ( gameRobotChat == null ) {
				gameRobotChat = new Sc008GameChatRobot( GameRobotChatText );
			}
			return gameRobotChat;
		}
	}
	#endregion
	#region publicMethods
	protected override void DoItParametered( object sender, object data, System.Action<System.Collections.Generic.IEnumerable<ActionParametered>, bool> onFinish ) {
		// The cast throws when data is neither a boxed ACTIONN_KEY nor an int.
		ACTIONN_KEY val = (ACTIONN_KEY) data;

		switch ( val ) {
		case ACTIONN_KEY.GAME1:
			Game1.Play();
			break;
		case ACTIONN_KEY.GAME_KICK:
			GameKick.Play();
			break;
		case ACTIONN_KEY.GAME_ROBOT_CHAT:
			GameRobotChat.Play();
			break;
		}
		// Every key, even an unknown one, finishes immediately.
		if(onFinish != null)
			onFinish( null, false );
	}
	#endregion
	#region monoBehaviour
	private void Start() {
		// All three conditions must hold: the puzzle is completed, it has not been sent, and
		// PUZZLE_FIXED is not yet in persistent storage.
		if( !Elevator.IsPuzzleSent && Elevator.IsPuzzleCompleted && !PuzzleOwned ){
			MainSceneHandler.Instance.PlayCutscene( Sc008CutScenes.CUTSCENE008, null );
		}
	}
	#endregion
}
