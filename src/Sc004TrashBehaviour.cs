/*
 * Trash can holding a gown. A click plays cutscene 004 only until INVENTORY_ITEM_8 is done. DoIt
 * hides the Gown object rather than the can, adds MEDICAL_ROBE to the persistent inventory and
 * marks the achievement, and Start hides the gown again on reload.
 */
using static BabelConsts;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc004TrashBehaviour : MonoBehaviour, IActionParametered, IPointerClickHandler
{
    #region Properties
    public GameObject Gown;
    #endregion

    #region Implemented Methods
    public void OnPointerClick(PointerEventData eventData)
    {
        // The can stays active after the pickup, so this flag check is what prevents a second
        // pickup.
        if (!MainSceneHandler.Instance.SceneAchievementIsDone((int)ACHIEVEMENTS.INVENTORY_ITEM_8))
        {
            MainSceneHandler.Instance.PlayCutscene(Sc004CutScenes.CUTSCENE004);
        }
    }

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        Gown.SetActive(false);
        MainSceneHandler.Instance.Persistent.Add(ITEM.MEDICAL_ROBE);
        MainSceneHandler.Instance.SceneAchievementSetDone((int)ACHIEVEMENTS.INVENTORY_ITEM_8);
    }

    public void StopAction()
    {
    }
    #endregion
    #region Regular Methods
    private void Start()
    {
        if (MainSceneHandler.Instance.SceneAchievementIsDone((int)ACHIEVEMENTS.INVENTORY_ITEM_8))
        {
            Gown.SetActive(false);
        }
    }
    #endregion
}
