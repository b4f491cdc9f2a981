/*
 * Drives the main character's chat lines. DoIt maps an ACTIONN_KEY to a facial expression and a
 * text key, and shows both on the shared chat through MainSceneHandler.Instance. It then registers
 * this object as a scene event handler and keeps the caller's callback. HandleEvent later
 * unregisters it and invokes that callback, so each chat step completes on the next scene event
 * this object receives. Only one callback is held at a time, so a second DoIt before that event
 * replaces the first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Sc014MainCharacterBehaviour : MonoBehaviour, ISceneEventHandler, IActionParametered {
	/// <summary>
	/// The values are matched only by the switch in DoIt, where each one picks one expression and
	/// text key pair.
	/// </summary>
	public enum ACTIONN_KEY{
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
		CHAT11,
		CHAT12,
		CHAT13
	}
	/// <summary>
	/// Holds the callback from the most recent DoIt whose key was handled. HandleEvent invokes it
	/// once.
	/// </summary>
	private Action<IEnumerable<ActionParametered>, bool> onFinish;
	public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish){
		// data must hold a boxed ACTIONN_KEY, or its underlying int. A value of another type makes
		// the unboxing cast throw before anything is shown.
		var key = (ACTIONN_KEY)data;
		var shouldWait = false;
		switch (key) {
			case ACTIONN_KEY.CHAT1:
				// Every case follows the same pattern: set the expression first, then pass a text
				// key to NewAsSourceLanguage, both left-aligned. For example, CHAT1 pairs
				// Surprised with 01_REC_002.
				MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
				MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_002", false, ChatTextData.ChatTextHAligh.LEFT));
				shouldWait = true;
				break;
			case ACTIONN_KEY.CHAT2:
				MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
				MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_004", false, ChatTextData.ChatTextHAligh.LEFT));
				shouldWait = true;
				break;
			case ACTIONN_KEY.CHAT3:
				MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
				MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_006", false, ChatTextData.ChatTextHAligh.LEFT));
				shouldWait = true;
				break;
			case ACTIONN_KEY.CHAT4:
				MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
				MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_013", false, ChatTextData.ChatTextHAligh.LEFT));
				shouldWait = true;
				break;
			case ACTIONN_KEY.CHAT5:
				MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
				MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_015", false, ChatTextData.ChatTextHAligh.LEFT));
				shouldWait = true;
				break;
			case ACTIONN_KEY.CHAT6:
				MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
				MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_017", false, ChatTextData.ChatTextHAligh.LEFT));
				shouldWait = true;
				break;
			case ACTIONN_KEY.CHAT7:
				MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Sad, ChatTextData.ChatTextHAligh.LEFT);
				MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_019", false, ChatTextData.ChatTextHAligh.LEFT));
				shouldWait = true;
				break;
			case ACTIONN_KEY.CHAT8:
				MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Sad, ChatTextData.ChatTextHAligh.LEFT);
				MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_021", false, ChatTextData.ChatTextHAligh.LEFT));
				shouldWait = true;
				break;
			case ACTIONN_KEY.CHAT9:
				MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
				MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_050", false, ChatTextData.ChatTextHAligh.LEFT));
				shouldWait = true;
				break;
			case ACTIONN_KEY.CHAT10:
				MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
				MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_074", false, ChatTextData.ChatTextHAligh.LEFT));
				shouldWait = true;
				break;
			case ACTIONN_KEY.CHAT11:
				MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
				MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_075", false, ChatTextData.ChatTextHAligh.LEFT));
				shouldWait = true;
				break;
			case ACTIONN_KEY.CHAT12:
				MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.LEFT);
				MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_076", false, ChatTextData.ChatTextHAligh.LEFT));
				shouldWait = true;
				break;
			case ACTIONN_KEY.CHAT13:
				MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.LEFT);
				MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_077", false, ChatTextData.ChatTextHAligh.LEFT));
				shouldWait = true;
				break;
			// An unlisted key only logs a warning. shouldWait stays false, so nothing is
			// registered and the onFinish passed in is not called.
			default:
				Debug.LogWarningFormat("Not implementd: {0}", key);
				break;
		}

		// Registration happens after Say. Completion therefore comes from the next event the scene
		// handler delivers to this object, not from Say itself.
		if (shouldWait) {
			MainSceneHandler.Instance.AddEventHandler(this);
			this.onFinish = onFinish;
		}
	}

	public void StopAction() {
	}

	/// <summary>
	/// The event's kind and data are not inspected, so whichever event arrives first ends the wait.
	/// Unregistering before the callback keeps later events from invoking onFinish again.
	/// </summary>
	public void HandleEvent(SceneEvent sceneEvent) {
		MainSceneHandler.Instance.RemoveEventHandler(this);
		onFinish(null, false);
	}

}
