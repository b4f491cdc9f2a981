/*
 * A clickable sign. A click plays CUTSCENE002, and running the sign as a cutscene action hides it
 * and records SIGN_DOOR4 as both a persistent item and an achievement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc010SignBehaviour : MonoBehaviour, IActionParametered, IPointerClickHandler
{

    #region IPointerClickHandler implementation

    /// <summary>
    /// Each click plays CUTSCENE002 again; the sign stops taking clicks only once its GameObject is
    /// deactivated.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        MainSceneHandler.Instance.PlayCutscene(Sc010CutScenes.CUTSCENE002);
    }

    #endregion
    #region IActionParametered implementation

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        gameObject.SetActive(false);
        // The item goes into persistent state and SIGN_DOOR4 is set, so Start hides the sign
        // on later loads.
        MainSceneHandler.Instance.Persistent.Add(BabelConsts.ITEM.SIGN_DOOR4);
        MainSceneHandler.Instance.AchievementSetDone((int)BabelConsts.ACHIEVEMENTS.SIGN_DOOR4);
    }

    public void StopAction()
    {
        
    }

    #endregion


    #region MonoBehaviour

    void Start()
    {
        // Before SIGN_DOOR4 is set, the sign stays active and clickable.
        if (MainSceneHandler.Instance.AchievementIsDone((int)BabelConsts.ACHIEVEMENTS.SIGN_DOOR4))
        {
            gameObject.SetActive(false);
        }
    }


    #endregion

}
