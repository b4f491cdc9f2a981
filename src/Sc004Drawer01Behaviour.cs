/*
 * Drawer item pickup: a click plays cutscene 001, which ends in DoIt. DoIt hides this object, adds
 * PAPER_DRAWER01 to the persistent inventory and marks INVENTORY_ITEM_5 done, and Start rereads
 * that flag so the item stays gone on reload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc004Drawer01Behaviour : MonoBehaviour, IActionParametered, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        MainSceneHandler.Instance.PlayCutscene(Sc004CutScenes.CUTSCENE001);
    }

    private void Start()
    {
        if (MainSceneHandler.Instance.SceneAchievementIsDone((int)BabelConsts.ACHIEVEMENTS.INVENTORY_ITEM_5))
        {
            this.gameObject.SetActive(false);
        }
    }

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        this.gameObject.SetActive(false);
        MainSceneHandler.Instance.Persistent.Add(BabelConsts.ITEM.PAPER_DRAWER01);
        // Sc004DrawerBackBehaviour rereads this flag when it handles achievement events.
        MainSceneHandler.Instance.SceneAchievementSetDone((int)BabelConsts.ACHIEVEMENTS.INVENTORY_ITEM_5);

    }

    public void StopAction()
    {
    }
}
