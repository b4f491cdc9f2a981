/*
 * Main character actions for the Sc011 scene. Only CHAT1 is handled: it says one source-language
 * line, registers for scene events and keeps onFinish. The next scene event unregisters the
 * handler and reports completion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sc011MainCharacterBehaviour : MonoBehaviour, ISceneEventHandler, IActionParametered
{
    public enum ACTIONS_KEY
    {
        CHAT1, CHAT2, CHAT3, CHAT4
    }

    public Sprite SpeakerPicture;
    Action<IEnumerable<ActionParametered>, bool> onFinish;

    #region IActionParametered implementation

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        ACTIONS_KEY action = (ACTIONS_KEY)(int)data;
        bool invokeListener = false;

        switch (action)
        {
            case ACTIONS_KEY.CHAT1:
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("no data"));
                invokeListener = true;
                break;
            // CHAT2 to CHAT4 land here and only log a warning.
            default:
                Debug.LogWarningFormat("Not implementd: {0}", action);
                break;
        }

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

    public void HandleEvent(SceneEvent sceneEvent)
    {
        // Runs for any scene event, whatever its key.
        MainSceneHandler.Instance.RemoveEventHandler(this);
        onFinish(null, false);
    }

    #endregion
}
