/*
 * Gates the way out behind both drawers, reading the two scene achievements that the drawer
 * behaviours set. It listens for achievement events until both are done and then plays cutscene
 * 007. Its DoIt, reached through cutscene 003, loads NextLevel only when both are done.
 */
using static BabelConsts;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc004DrawerBackBehaviour : MonoBehaviour, ISceneEventHandler, IActionParametered, IPointerClickHandler
{
    #region Constants
    private const int ACHIEVEMENT_DONE_DRAWER1 = (int)ACHIEVEMENTS.INVENTORY_ITEM_5;
    private const int ACHIEVEMENT_DONE_DRAWER2 = (int)ACHIEVEMENTS.INVENTORY_ITEM_6;
    #endregion

    #region Properties
    public string NextLevel;
    #endregion

    private bool DoneDrawer1
    {
        get
        {
            return MainSceneHandler.Instance.SceneAchievementIsDone(ACHIEVEMENT_DONE_DRAWER1);
        }
    }

    private bool DoneDrawer2
    {
        get
        {
            return MainSceneHandler.Instance.SceneAchievementIsDone(ACHIEVEMENT_DONE_DRAWER2);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MainSceneHandler.Instance.PlayCutscene(Sc004CutScenes.CUTSCENE003);
    }

    private void Start()
    {
        // Registers only while a drawer is still full. If both were done before the scene loaded,
        // no handler is added and cutscene 007 does not play again.
        if (!DoneDrawer1 || !DoneDrawer2)
        {
            MainSceneHandler.Instance.AddEventHandler(this);
        }
    }

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        // If either drawer is still full, DoIt does nothing and the scene stays loaded.
        if (DoneDrawer1 && DoneDrawer2)
        {
            Application.LoadLevel(this.NextLevel);
        }
    }

    public void StopAction()
    {
    }

    public void HandleEvent(SceneEvent theEvent)
    {
        switch (theEvent.Key)
        {
            case EVENT_ACHIEVEMENT:
                if (DoneDrawer1 && DoneDrawer2)
                {
                    // Unregisters before playing, so a later achievement event cannot start
                    // cutscene 007 a second time.
                    MainSceneHandler.Instance.RemoveEventHandler(this);
                    MainSceneHandler.Instance.PlayCutscene(Sc004CutScenes.CUTSCENE007);
                }
                break;
        }
    }
}
