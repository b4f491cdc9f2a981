/*
 * A clickable platform. A click starts CUTSCENE_002_001, and as a cutscene action it shows or
 * hides its teleport panel and finishes at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc002PlatformBehaviour : MonoBehaviour, IActionParametered, IPointerClickHandler
{
    public Sc002TeletransportPanelBehaviour Panel;

    public enum PlatformAction
    {
        SHOW,
        HIDE
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MainSceneHandler.Instance.PlayCutscene(Sc002CutScenes.CUTSCENE_002_001);
    }

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        // Data 0 shows the panel and 1 hides it. Any other number does nothing, but the action
        // still finishes.
        PlatformAction platformAction = (PlatformAction)((int)data);

        switch (platformAction)
        {
            case PlatformAction.SHOW:
                Panel.Show();
                break;

            case PlatformAction.HIDE:
                Panel.Hide();
                break;
        }

        // onFinish may be null. When it is given, it runs right away because showing or hiding
        // does not wait.
        if (null != onFinish)
        {
            onFinish(null, false);
        }
    }

    public void StopAction()
    {
    }
}
