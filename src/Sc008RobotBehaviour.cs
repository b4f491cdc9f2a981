/*
 * Plays the robot's side of a scripted dialogue. DoIt maps a key to a facial expression and one
 * localized line, both shown right-aligned in the shared chat frame, and then waits. To wait, it
 * registers with MainSceneHandler as a scene event handler and keeps the cutscene's callback in a
 * field. The next scene event that reaches HandleEvent, whatever its kind, unregisters it and
 * completes the action. Only one callback is held at a time, so a second DoIt before an event
 * replaces the stored one.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

public class Sc008RobotBehaviour : MonoBehaviour, ISceneEventHandler, IActionParametered {
	#region typeDef
	public enum ACTIONS_KEY {
		CHAT1,
		CHAT2,
		CHAT3,
		CHAT4,
		CHAT5,
		CHAT6,
		CHAT7,
		CHAT8,
		CHAT9,
		CHAT10,
		CHAT11
	}
	#endregion
	#region fields
	/// <summary>
	/// Callback of the action now waiting. It is set only when DoIt registers for an event, and
	/// HandleEvent invokes it.
	/// </summary>
	private System.Action<System.Collections.Generic.IEnumerable<ActionParametered>, bool> onFinish;
	#endregion
	#region constructor
	#endregion
	#region publicProperties
	#endregion
	#region publicMethods
	public void DoIt( object sender, object data, System.Action<IEnumerable<ActionParametered>, bool> onFinish ) {
        // Unboxing throws InvalidCastException when data is neither a boxed ACTIONS_KEY nor an
        // int.
        ACTIONS_KEY val = (ACTIONS_KEY) data;
        bool mustWait = false;
        switch ( val ) {
		// Angry lines always use NewAsSourceLanguage. Neutral lines use NewAsTargetLanguage,
		// except CHAT10, which uses the source language.
		case ACTIONS_KEY.CHAT4:
			MainSceneHandler.Instance.Chat.SetExpression( ChatExpressions.Angry, ChatTextData.ChatTextHAligh.RIGHT );
			MainSceneHandler.Instance.Chat.Say( ChatTextData.NewAsSourceLanguage( "02_BAZ_012", false, ChatTextData.ChatTextHAligh.RIGHT ) );
			mustWait = true;
			break;
		case ACTIONS_KEY.CHAT5:
			MainSceneHandler.Instance.Chat.SetExpression( ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT );
			MainSceneHandler.Instance.Chat.Say( ChatTextData.NewAsTargetLanguage( "02_BAZ_014", false, ChatTextData.ChatTextHAligh.RIGHT ) );
			mustWait = true;
			break;
		case ACTIONS_KEY.CHAT6:
			MainSceneHandler.Instance.Chat.SetExpression( ChatExpressions.Angry, ChatTextData.ChatTextHAligh.RIGHT );
			MainSceneHandler.Instance.Chat.Say( ChatTextData.NewAsSourceLanguage( "02_BAZ_016", false, ChatTextData.ChatTextHAligh.RIGHT ) );
			mustWait = true;
			break;
		case ACTIONS_KEY.CHAT7:
			MainSceneHandler.Instance.Chat.SetExpression( ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT );
			MainSceneHandler.Instance.Chat.Say( ChatTextData.NewAsTargetLanguage( "02_BAZ_018", false, ChatTextData.ChatTextHAligh.RIGHT ) );
			mustWait = true;
			break;
		case ACTIONS_KEY.CHAT8:
			MainSceneHandler.Instance.Chat.SetExpression( ChatExpressions.Angry, ChatTextData.ChatTextHAligh.RIGHT );
			MainSceneHandler.Instance.Chat.Say( ChatTextData.NewAsSourceLanguage( "02_BAZ_020", false, ChatTextData.ChatTextHAligh.RIGHT ) );
			mustWait = true;
			break;
		case ACTIONS_KEY.CHAT9:
			MainSceneHandler.Instance.Chat.SetExpression( ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT );
			MainSceneHandler.Instance.Chat.Say( ChatTextData.NewAsTargetLanguage( "02_BAZ_022", false, ChatTextData.ChatTextHAligh.RIGHT ) );
			mustWait = true;
			break;
		case ACTIONS_KEY.CHAT10:
			MainSceneHandler.Instance.Chat.SetExpression( ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT );
			MainSceneHandler.Instance.Chat.Say( ChatTextData.NewAsSourceLanguage( "02_BAZ_026", false, ChatTextData.ChatTextHAligh.RIGHT ) );
			mustWait = true;
			break;
		case ACTIONS_KEY.CHAT11:
			MainSceneHandler.Instance.Chat.SetExpression( ChatExpressions.Angry, ChatTextData.ChatTextHAligh.RIGHT );
			MainSceneHandler.Instance.Chat.Say( ChatTextData.NewAsSourceLanguage( "02_BAZ_024", false, ChatTextData.ChatTextHAligh.RIGHT ) );
			mustWait = true;
			break;
		// CHAT1 to CHAT3 land here. Only a warning is logged and mustWait stays false, so nothing
		// is registered and onFinish is neither stored nor called.
		default:
			Debug.LogWarningFormat( "Not implementd: {0}", val );
			break;
		}

		if ( mustWait ) {
			// queda a la espera del handleEvent
			MainSceneHandler.Instance.AddEventHandler( this );
			this.onFinish = onFinish;
		}
	}

	public void StopAction() {
	}

	public void HandleEvent( SceneEvent sceneEvent ) {
		// Reacts to any scene event, not a particular key. Unregistering first keeps later events
		// from calling the same callback again.
		MainSceneHandler.Instance.RemoveEventHandler( this );
		onFinish( null, false );
	}
	#endregion
}
