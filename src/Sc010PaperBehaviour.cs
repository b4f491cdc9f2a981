/*
 * Handles a paper prop whose state is tracked only through two achievement flags. Clicking it
 * plays one of two cutscenes, depending on whether the fall has been recorded. DoIt receives an
 * action key as its data: Fall plays the fall animation and records the fall, while Pick hides the
 * paper, adds the wet paper item and records the pickup. Start reads the same flags on load, so
 * the scene reopens in the saved state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc010PaperBehaviour : MonoBehaviour, IPointerClickHandler, IActionParametered {
	[SerializeField] Animator animator;
	

	public enum ACTIONN_KEY {
		Fall,
		Pick
	};

	enum AnimantionsKeys {
		paper_falls
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		if(MainSceneHandler.Instance.AchievementIsDone((int)BabelConsts.ACHIEVEMENTS.MEETING_PAPER_FELL))
		{
			MainSceneHandler.Instance.PlayCutscene(Sc010CutScenes.CUTSCENE004);
		}
		else
		{
			MainSceneHandler.Instance.PlayCutscene(Sc010CutScenes.CUTSCENE003);
		}
		
	}

	public void DoIt (object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
	{
		// The data must be a boxed ACTIONN_KEY, or a value that unboxes to it; any other object
		// type throws here.
		ACTIONN_KEY action = (ACTIONN_KEY) data;

		switch(action)
		{
			case ACTIONN_KEY.Fall:
			// Layer 0 at normalized time 0 restarts the fall clip from its beginning.
			animator.Play(AnimantionsKeys.paper_falls.ToString(), 0, 0);
			MainSceneHandler.Instance.AchievementSetDone((int)BabelConsts.ACHIEVEMENTS.MEETING_PAPER_FELL);
			break;

			case ACTIONN_KEY.Pick:
			gameObject.SetActive(false);
			MainSceneHandler.Instance.Persistent.Add(BabelConsts.ITEM.PAPER_WET);
			MainSceneHandler.Instance.AchievementSetDone((int)BabelConsts.ACHIEVEMENTS.MEETING_PAPER_PICKED);
			break;
		}
		// The caller is notified at once, before the animation plays out, and also for keys that
		// match no case.
		if (null != onFinish) onFinish(null, false);
	}

	public void StopAction ()
	{
		
	}


	// Use this for initialization
	void Awake () {
		animator = GetComponent<Animator>();
	}
	
	void Start()
	{
		// Picked is checked first, since a picked paper stays hidden whether or not it fell.
		if(MainSceneHandler.Instance.AchievementIsDone((int)BabelConsts.ACHIEVEMENTS.MEETING_PAPER_PICKED))
		{
			gameObject.SetActive(false);
		}
		else if(MainSceneHandler.Instance.AchievementIsDone((int)BabelConsts.ACHIEVEMENTS.MEETING_PAPER_FELL))
		{
			// An infinite normalized time jumps the clip to its end, so an earlier fall shows its
			// final pose instead of replaying.
			animator.Play(AnimantionsKeys.paper_falls.ToString(), 0, float.PositiveInfinity);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
