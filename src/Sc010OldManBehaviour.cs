/*
 * Drives the old man in cutscenes. CHAT1 says a surprised, right-aligned line and finishes when a
 * text event arrives. SHOW activates Root for ShowTime seconds and finishes when Update runs the
 * timer down. Both paths call the onFinish that DoIt stores, and Awake hides Root at the start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc010OldManBehaviour : MonoBehaviour, ISceneEventHandler, IActionParametered
{
    public enum ACTIONS_KEY
    {
        CHAT1, SHOW
    }

    public GameObject Root;
    Action<IEnumerable<ActionParametered>, bool> onFinish;
    float ShowTimeLeft;
    public float ShowTime = 1f;

    #region IActionParametered implementation

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        // Stored for every action, including values the switch does not handle.
        this.onFinish = onFinish;
        ACTIONS_KEY action = (ACTIONS_KEY)(int)data;

        switch (action)
        {
            case ACTIONS_KEY.CHAT1:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("02_MEE_001", false, ChatTextData.ChatTextHAligh.RIGHT));
                MainSceneHandler.Instance.AddEventHandler(this);
                break;
            case ACTIONS_KEY.SHOW:
                StartShow();
                break;
        }
    }

    public void StopAction()
    {
        
    }

    #endregion

    #region ISceneEventHandler

    public void HandleEvent(SceneEvent theEvent)
    {
        // Other event keys are ignored, and the handler stays registered until a text event comes.
        if (BabelConsts.EVENT_TEXT.Equals(theEvent.Key))
        {
            MainSceneHandler.Instance.RemoveEventHandler(this);

            if (null != onFinish)
            {
                onFinish(null, false);
            }
        }
    }

    #endregion

    #region MonoBehaviour

    void Awake()
    {
        Root.SetActive(false);
    }

    void Update()
    {
        // Zero or less means no show is running; StartShow keeps a ShowTime of zero or less above
        // zero, so that show ends on the very next frame.
        if(0 < ShowTimeLeft)
        {
            // E.g. with ShowTime 1 at 60 frames per second, about 60 frames pass before EndShow.
            ShowTimeLeft -= Time.deltaTime;
            if(0 >= ShowTimeLeft)
            {
                EndShow();
            }
        }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Starting again while a show is running resets the timer to the full ShowTime.
    /// </summary>
    void StartShow()
    {
        Root.SetActive(true);
        ShowTimeLeft = Mathf.Max(ShowTime, float.Epsilon);
    }

    void EndShow()
    {
        // Hides Root before reporting completion; a show never registered an event handler, so
        // none is removed.
        Root.SetActive(false);

        if (null != onFinish)
        {
            onFinish(null, false);
        }
    }

    #endregion
}
