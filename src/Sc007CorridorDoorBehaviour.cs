/*
 * Door whose OnClick plays Sc007CutScenes' CUTSCENE001 with itself as data. When that cutscene's
 * final step calls DoIt, NextLevel loads if no unlock is needed or if UnlockAchievement is done;
 * IsUnlocked reads that achievement fresh on each call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Sc007CorridorDoorBehaviour : MonoBehaviour, IActionParametered
{
	public bool UnlockNeeded = false;
	public BabelConsts.ACHIEVEMENTS UnlockAchievement;
	public string NextLevel = null;

	bool IsUnlocked{
		get{ return MainSceneHandler.Instance.AchievementIsDone((int)UnlockAchievement); }
	}

	public void OnClick (BaseEventData eventData)
	{
		MainSceneHandler.Instance.PlayCutscene (Sc007CutScenes.CUTSCENE001, this);
	}

	public void DoIt (object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
	{
		// With UnlockNeeded false the achievement is never checked, and a null or empty NextLevel
		// loads nothing. onFinish is still called on every path, after any LoadLevel request.
		if (!UnlockNeeded || IsUnlocked) 
		{	
			if (!String.IsNullOrEmpty (NextLevel))
			{
				Application.LoadLevel (NextLevel);
			} 
		}


		if (onFinish != null) {
			onFinish (null, false);
		}

	}
	public void StopAction()
	{}
}
