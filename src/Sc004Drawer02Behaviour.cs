/*
 * Second drawer pickup: a click plays cutscene 002, which ends in DoIt. DoIt hides this object,
 * adds SANDWICH_TASTELESS to the persistent inventory and marks INVENTORY_ITEM_6 done, and Start
 * rereads that flag so the item stays gone on reload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc004Drawer02Behaviour : MonoBehaviour, IActionParametered, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        MainSceneHandler.Instance.PlayCutscene(Sc004CutScenes.CUTSCENE002);
    }

    private void Start()
    {
        if (MainSceneHandler.Instance.SceneAchievementIsDone((int)BabelConsts.ACHIEVEMENTS.INVENTORY_ITEM_6))
        {
            this.gameObject.SetActive(false);
        }
    }

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        this.gameObject.SetActive(false);
        MainSceneHandler.Instance.Persistent.Add(BabelConsts.ITEM.SANDWICH_TASTELESS);
        // Sc004DrawerBackBehaviour rereads this flag when it handles achievement events.
        MainSceneHandler.Instance.SceneAchievementSetDone((int)BabelConsts.ACHIEVEMENTS.INVENTORY_ITEM_6);
    }

    public void StopAction()
    {
    }
}
