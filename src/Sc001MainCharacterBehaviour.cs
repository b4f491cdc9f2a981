/*
 * Plays the main character's numbered dialogue lines and holds the calling action until the next
 * scene event arrives. DoIt turns the integer in data into a chat key, sets a left-side expression
 * and says one source-language text. It then registers this object with MainSceneHandler and keeps
 * onFinish. The next event of any kind reaches HandleEvent, which unregisters and calls the stored
 * callback. For a value outside the enum, DoIt only logs a warning: no handler is registered and
 * onFinish is not called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sc001MainCharacterBehaviour : MonoBehaviour, ISceneEventHandler, IActionParametered
{
    /// <summary>
    /// The order of the values is part of the contract, because DoIt casts a plain int to this
    /// enum: 0 selects CHAT1 and 12 selects CHAT13.
    /// </summary>
    public enum ACTIONN_KEY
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
        CHAT13
    }

    /// <summary>
    /// Callback of the action that is waiting. It is set only when DoIt registers for an event, and
    /// HandleEvent reads it.
    /// </summary>
    Action<IEnumerable<ActionParametered>, bool> onFinish;

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        // data must hold a boxed int. Any number without a named value, such as 13, reaches the
        // default branch.
        ACTIONN_KEY key = (ACTIONN_KEY)((int)data);
        bool waitForNextEvent = false;

        switch (key)
        {
            case ACTIONN_KEY.CHAT1:
                // Every case first sets the expression for the left speaker and then says a
                // source-language text aligned left. The expression and text key are the only
                // things that change from case to case.
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_002", false, ChatTextData.ChatTextHAligh.LEFT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT2:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_004", false, ChatTextData.ChatTextHAligh.LEFT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT3:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_006", false, ChatTextData.ChatTextHAligh.LEFT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT4:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_013", false, ChatTextData.ChatTextHAligh.LEFT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT5:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_015", false, ChatTextData.ChatTextHAligh.LEFT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT6:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_017", false, ChatTextData.ChatTextHAligh.LEFT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT7:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Sad, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_019", false, ChatTextData.ChatTextHAligh.LEFT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT8:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Sad, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_021", false, ChatTextData.ChatTextHAligh.LEFT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT9:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_050", false, ChatTextData.ChatTextHAligh.LEFT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT10:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_074", false, ChatTextData.ChatTextHAligh.LEFT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT11:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_075", false, ChatTextData.ChatTextHAligh.LEFT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT12:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_076", false, ChatTextData.ChatTextHAligh.LEFT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT13:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_077", false, ChatTextData.ChatTextHAligh.LEFT));
                waitForNextEvent = true;
                break;
            default:
                Debug.LogWarningFormat("Not implementd: {0}", key);
                break;
        }

        // Each named key sets this flag, so a recognised key always leaves the action open until
        // HandleEvent runs.
        if (waitForNextEvent)
        {
            MainSceneHandler.Instance.AddEventHandler(this);
            // The callback is stored only on this path. HandleEvent is reached only after
            // registration, so it never runs with a callback from an earlier call.
            this.onFinish = onFinish;
        }
    }

    public void StopAction()
    {
    }

    /// <summary>
    /// The event's key and data are not checked, so whatever scene event comes first ends the wait.
    /// </summary>
    public void HandleEvent(SceneEvent sceneEvent)
    {
        // Unregistering comes before the callback, so a callback that starts another chat action
        // can register this object again without being removed straight away.
        MainSceneHandler.Instance.RemoveEventHandler(this);
        onFinish(null, false);
    }
}
