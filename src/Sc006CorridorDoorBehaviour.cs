/*
 * Corridor door that, when clicked, plays Sc006 cutscene 001 with itself as data. When that
 * sequence reaches DoIt, the door loads NextLevel if no unlock is needed or the game-wide
 * UnlockAchievement is done, and it reports completion in both cases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc006CorridorDoorBehaviour : MonoBehaviour, IActionParametered
{
    #region Development Properties
    public bool UnlockNeeded;
    public BabelConsts.ACHIEVEMENTS UnlockAchievement;
    public string NextLevel;
    #endregion

    #region Private Properties
    private bool IsUnlocked
    {
        get
        {
            return MainSceneHandler.Instance.AchievementIsDone((int)UnlockAchievement);
        }
    }
    #endregion

    #region Inherited methods
    public void OnClick(BaseEventData eventData)
    {
        MainSceneHandler.Instance.PlayCutscene(Sc006CutScenes.CUTSCENE001, this);
    }

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        if (!UnlockNeeded || IsUnlocked)
        {
            Application.LoadLevel(NextLevel);
        }
        // onFinish may be null. It is called after the LoadLevel attempt as well, so the cutscene
        // also completes when the door stays locked.
        if (onFinish != null)
        {
            onFinish(null, false);
        }
    }

    public void StopAction()
    {
    }
    #endregion
}
