/*
 * Plays the main character's lines for cutscene actions. DoIt maps the integer action data to one
 * of five chat lines, two of them with a sad expression. For a known action it registers for scene
 * events and keeps the onFinish callback. The next scene event unregisters it and reports the
 * action done, so the cutscene step ends on that event rather than at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sc010MainCharacterBehaviour : MonoBehaviour, ISceneEventHandler, IActionParametered
{

    public enum ACTIONS_KEY
    {
        CHAT1, CHAT2, CHAT3, CHAT4, CHAT5
    }

    Action<IEnumerable<ActionParametered>, bool> onFinish;

    #region IActionParametered implementation

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        // Unboxing as int accepts a boxed int or a boxed int-based enum; e.g. 2 gives CHAT3.
        ACTIONS_KEY action = (ACTIONS_KEY)(int)data;
        bool invokeListener = false;

        switch (action)
        {
            case ACTIONS_KEY.CHAT1:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Sad, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("02_MEE_002"));
                invokeListener = true;
                break;
            case ACTIONS_KEY.CHAT2:
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("no memory"));
                invokeListener = true;
                break;
            case ACTIONS_KEY.CHAT3:
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("enoughdata"));
                invokeListener = true;
                break;
            case ACTIONS_KEY.CHAT4:
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("data achieved"));
                invokeListener = true;
                break;
            case ACTIONS_KEY.CHAT5:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Sad, ChatTextData.ChatTextHAligh.LEFT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("02_MEE_003"));
                invokeListener = true;
                break;
            // Values outside ACTIONS_KEY only log a warning and do not register for events.
            default:
                Debug.LogWarningFormat("Not implementd: {0}", action);
                break;
        }

        // Registering and keeping the callback happen together, so HandleEvent runs only while a
        // callback is stored.
        if (invokeListener)
        {
            MainSceneHandler.Instance.AddEventHandler(this);
            this.onFinish = onFinish;
        }
    }

    public void StopAction()
    {

    }

    #endregion

    #region ISceneEventHandler implementation

    /// <summary>
    /// Any scene event ends the action. The handler unregisters first, then reports completion with
    /// no follow-up actions.
    /// </summary>
    public void HandleEvent(SceneEvent sceneEvent)
    {
        MainSceneHandler.Instance.RemoveEventHandler(this);
        onFinish(null, false);
    }

    #endregion
}
