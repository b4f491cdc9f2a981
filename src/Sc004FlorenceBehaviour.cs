/*
 * Florence's side of the chat. DoIt maps an ACTIONN_KEY to an expression and a text key shown
 * right-aligned, then stores the cutscene's finish callback and subscribes to scene events.
 * HandleEvent releases that callback only when an event carries EVENT_DATA_TEXT_NEXT as its data,
 * so each line stays shown until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sc004FlorenceBehaviour : MonoBehaviour, ISceneEventHandler, IActionParametered
{
    #region Events
    /// <summary>
    /// Callback of the line being shown. Each DoIt overwrites it, and HandleEvent invokes it once.
    /// </summary>
    private Action<IEnumerable<ActionParametered>, bool> onFinish;
    #endregion

    public enum ACTIONN_KEY
    {
        CHAT1,
        CHAT2,
        CHAT3,
        CHAT4,
        CHAT5
    }

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        // data must be a boxed ACTIONN_KEY; null or any other type makes this unboxing cast throw.
        ACTIONN_KEY key = (ACTIONN_KEY)data;
        bool shouldReceiveEvent = false;
        switch (key)
        {
            // Every listed key sets shouldReceiveEvent; only values outside the enum reach the
            // default branch.
            case ACTIONN_KEY.CHAT1:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Sad, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_MAI_002", false, ChatTextData.ChatTextHAligh.RIGHT));
                shouldReceiveEvent = true;
                break;
            case ACTIONN_KEY.CHAT2:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Sad, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_MAI_004", false, ChatTextData.ChatTextHAligh.RIGHT));
                shouldReceiveEvent = true;
                break;
            case ACTIONN_KEY.CHAT3:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_MAI_006", false, ChatTextData.ChatTextHAligh.RIGHT));
                shouldReceiveEvent = true;
                break;
            case ACTIONN_KEY.CHAT4:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_MAI_008", false, ChatTextData.ChatTextHAligh.RIGHT));
                shouldReceiveEvent = true;
                break;
            case ACTIONN_KEY.CHAT5:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_MAI_010", false, ChatTextData.ChatTextHAligh.RIGHT));
                shouldReceiveEvent = true;
                break;
            default:
                // An unknown key logs a warning and completes at once instead of waiting.
                Debug.LogWarningFormat("Not implementd: {0}", key);
                break;
        }
        if (shouldReceiveEvent)
        {
            // Stays subscribed through any other events until the next-text event arrives.
            MainSceneHandler.Instance.AddEventHandler(this);
            this.onFinish = onFinish;
        }
        else
        {
            onFinish(null, false);
        }
    }

    public void StopAction()
    {
    }

    public void HandleEvent(SceneEvent sceneEvent)
    {
        string text = sceneEvent.EventData as string;
        // Events with other data, or with data that is not a string, leave the handler subscribed
        // and the line waiting.
        if (text != null && BabelConsts.EVENT_DATA_TEXT_NEXT == text)
        {
            // Unsubscribes before calling onFinish. If the callback starts the next step at once
            // and that step subscribes again, this order keeps the new subscription from being
            // removed.
            MainSceneHandler.Instance.RemoveEventHandler(this);
            onFinish(null, false);
        }
    }
}
