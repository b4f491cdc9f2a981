/*
 * Exit door of this scene: a click plays cutscene 005, whose last step calls DoIt here, and DoIt
 * shows the assigned end screen with Show(true), ignoring the data and callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc004DoorLeftBehaviour : MonoBehaviour, IActionParametered, IPointerClickHandler
{
    #region Properties
    public string NextLevel;
    public Sc015EndScreen EndScreen;
    #endregion


    public void OnPointerClick(PointerEventData eventData)
    {
        MainSceneHandler.Instance.PlayCutscene(Sc004CutScenes.CUTSCENE005);
    }

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        EndScreen.Show(true);
    }

    public void StopAction()
    {
    }
}
