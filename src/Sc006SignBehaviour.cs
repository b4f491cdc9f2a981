/*
 * Clickable sign: a click plays CUTSCENE003, whose second step targets the sign. Its DoIt hides
 * the sign, adds SIGN_DOOR2 to the persistent items and marks scene achievement AchievementId
 * done. Start hides the sign on later loads once that achievement is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc006SignBehaviour : MonoBehaviour, IActionParametered, IPointerClickHandler
{
	/// <summary>
	/// DoIt and Start both use this key, so they must keep the same value.
	/// </summary>
	const int AchievementId = 1;

	public Sc006SignBehaviour ()
	{}

	public void OnPointerClick (PointerEventData eventData)
	{
		MainSceneHandler.Instance.PlayCutscene (Sc006CutScenes.CUTSCENE003);
	}

	public void DoIt (object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
	{
		gameObject.SetActive (false);
		MainSceneHandler.Instance.Persistent.Add (BabelConsts.ITEM.SIGN_DOOR2);
		MainSceneHandler.Instance.SceneAchievementSetDone (AchievementId);
	}


	public void StopAction()
	{}

	void Start ()
	{
		if (MainSceneHandler.Instance.SceneAchievementIsDone (AchievementId))
		{
			gameObject.SetActive (false);
		}
	}

}
