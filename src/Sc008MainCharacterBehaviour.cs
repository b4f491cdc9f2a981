/*
 * Plays the main character's scripted steps. DoIt maps each action key either to a chat line, most
 * of them with a facial expression, or to the kick animation; it then registers for scene events
 * and keeps the callback. HandleEvent completes the pending step on the next chat text event, or
 * on the end of the kick animation, and calls the callback once before clearing it. A value
 * outside the enum only logs a warning and never calls back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sc008MainCharacterBehaviour: MonoBehaviour, ISceneEventHandler, IActionParametered {

    #region actions identifiers
    /// <summary>
    /// Passed boxed as DoIt's data argument; each value selects exactly one case there.
    /// </summary>
    public enum ACTIONS_KEY
    {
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
		CHAT13,
		CHAT14,
		KICK,
    }
    #endregion

	public void DoIt (object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
	{
		// A null data throws NullReferenceException on unboxing, before any action runs.
		var key = (Sc008MainCharacterBehaviour.ACTIONS_KEY)data;
		bool addEventHandler = false;
		switch (key)
		{
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT1:
			// CHAT1 and CHAT2 keep the current expression; every later chat case sets one before
			// speaking.
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("02_BAZ_005", false, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT2:
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("02_BAZ_007", false, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT3:
			MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("02_BAZ_008", false, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT4:
			MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("02_BAZ_009", false, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT5:
			MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("02_BAZ_010", false, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT6:
			MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("02_BAZ_011", false, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT7:
			MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
			// CHAT7, CHAT9, CHAT11, CHAT13 and CHAT14 use target-language lines; the other chat
			// cases use source-language ones.
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("02_BAZ_013", true, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT8:
			MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("02_BAZ_015", false, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT9:
			MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("02_BAZ_017", true, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT10:
			MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("02_BAZ_019", true, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT11:
			MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("02_BAZ_021", true, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT12:
			MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("02_BAZ_023", false, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT13:
			MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("02_BAZ_025", true, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.CHAT14:
			MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Sad, ChatTextData.ChatTextHAligh.LEFT);
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("02_BAZ_032", true, ChatTextData.ChatTextHAligh.LEFT));
			addEventHandler = true;
			break;
		case Sc008MainCharacterBehaviour.ACTIONS_KEY.KICK:
			// Restarts the kick state from its beginning on layer 0, so a kick already playing
			// starts over, and its finish event is what completes this step.
			CharacterAnimator.Play(ANIM_KICK, 0, 0);
			addEventHandler = true;
			break;
		default:
			// Only values outside the enum reach this branch, and their callback is neither stored
			// nor called.
			Debug.LogWarningFormat("Not implementd: {0}", key);
			break;
		}

		// The handler is added on each call, and the stored callback replaces any earlier one
		// still waiting.
		if (addEventHandler)
		{
			MainSceneHandler.Instance.AddEventHandler(this);
			this.onFinish = onFinish;
		}
	}

	public void StopAction ()
	{
	}

	public void HandleEvent (SceneEvent sceneEvent)
	{
		var remove = false;
		switch (sceneEvent.Key)
		{
		// Any chat text event completes whichever step is pending, even a kick whose animation is
		// still running.
		case BabelConsts.EVENT_TEXT:
			// For chat lines the handler stays registered after the chat event; only the kick's
			// own animation end removes it.
			remove = false;
			break;
		case AnimationEventsBehaviour.EVENT_ANIMATION_FINISH:
			// Other animations ending are ignored, so the pending callback keeps waiting.
			remove = ANIM_KICK.Equals(sceneEvent.EventData);
			if (!remove)
			{
				return;
			}
			break;
		default:
			// Other event keys leave the registration and the callback untouched.
			return;
		}

		if (remove)
		{
			MainSceneHandler.Instance.RemoveEventHandler(this);
		}
		// A chat event or the kick's animation end finishes the pending action once.
		if (this.onFinish != null) {
			this.onFinish(null, false);
			this.onFinish = null;
		}
    }

	/// <summary>
	/// Assigned in the Inspector. It must be set before a KICK action runs, and its controller
	/// needs a state with the ANIM_KICK name.
	/// </summary>
	public Animator CharacterAnimator;

	/// <summary>
	/// Used both as the state name given to Play and as the event data expected when the animation
	/// finishes, so the two must match.
	/// </summary>
	private const string ANIM_KICK = "kick";

	/// <summary>
	/// Holds only the latest DoIt callback and is set to null after use, so it fires at most once.
	/// </summary>
	private Action<IEnumerable<ActionParametered>, bool> onFinish;
}
