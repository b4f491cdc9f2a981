/*
 * The main character's side of the chat, mirroring Sc004FlorenceBehaviour with seven keys and
 * left-aligned text. DoIt sets an expression, says the keyed line, stores the cutscene's finish
 * callback and subscribes to scene events. HandleEvent completes the line on the first scene event
 * of any kind, without checking its key or data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sc004MainCharacterBehaviour : MonoBehaviour, ISceneEventHandler, IActionParametered
{
    #region Events
    /// <summary>
    /// Callback of the line being shown. Each DoIt overwrites it, and HandleEvent invokes it.
    /// </summary>
    private Action<IEnumerable<ActionParametered>, bool> onFinish;
    #endregion

    public enum ACTIONN_KEY
    {
        CHAT1,
        CHAT2,
        CHAT3,
        CHAT4,
        CHAT5,
        CHAT6,
        CHAT7
    }

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        // data must be a boxed ACTIONN_KEY; null or any other type makes this unboxing cast throw.
        ACTIONN_KEY key = (ACTIONN_KEY)data;
        bool shouldReceiveEvent = false;
        switch (key)
        {
            case ACTIONN_KEY.CHAT1:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Sad, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_MAI_012", false, ChatTextData.ChatTextHAligh.LEFT));
                shouldReceiveEvent = true;
                break;
            case ACTIONN_KEY.CHAT2:
                // Example: in cutscene 006 this step answers Florence's CHAT1 and is shown on the
                // left with a surprised expression.
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_MAI_003", false, ChatTextData.ChatTextHAligh.LEFT));
                shouldReceiveEvent = true;
                break;
            case ACTIONN_KEY.CHAT3:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_MAI_005", false, ChatTextData.ChatTextHAligh.LEFT));
                shouldReceiveEvent = true;
                break;
            case ACTIONN_KEY.CHAT4:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_MAI_007", false, ChatTextData.ChatTextHAligh.LEFT));
                shouldReceiveEvent = true;
                break;
            case ACTIONN_KEY.CHAT5:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_MAI_009", false, ChatTextData.ChatTextHAligh.LEFT));
                shouldReceiveEvent = true;
                break;
            case ACTIONN_KEY.CHAT6:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Happy, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_MAI_011", false, ChatTextData.ChatTextHAligh.LEFT));
                shouldReceiveEvent = true;
                break;
            // CHAT7 is the line cutscene 007 plays once both drawers are done.
            case ACTIONN_KEY.CHAT7:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_MAI_013", false, ChatTextData.ChatTextHAligh.LEFT));
                shouldReceiveEvent = true;
                break;
            // An unknown key only logs: nothing subscribes and onFinish is not called.
            default:
                Debug.LogWarningFormat("Not implementd: {0}", key);
                break;
        }
        // Every listed key sets the flag, so each known line registers and waits.
        if (shouldReceiveEvent)
        {
            MainSceneHandler.Instance.AddEventHandler(this);
            this.onFinish = onFinish;
        }
    }

    public void StopAction()
    {
    }

    public void HandleEvent(SceneEvent sceneEvent)
    {
        // Any event ends the line, whatever its key or data. The handler unsubscribes first and
        // then invokes the stored callback, so a next step that subscribes again during the
        // callback keeps its subscription.
        MainSceneHandler.Instance.RemoveEventHandler(this);
        onFinish(null, false);
    }
}
