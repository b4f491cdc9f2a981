/*
 * Controls the metal pile, whose click response follows progress through the robot puzzles. A
 * click picks a cutscene from the achievements. As an action it plays the pile falling and
 * finishes when that animation ends. Start restores the fallen state when the pile achievement is
 * already set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using static BabelConsts;

public class Sc008PileBehaviour: MonoBehaviour, ISceneEventHandler, IActionParametered, IPointerClickHandler {

	private const string ANIM_PILE_DOWN = "metal_pieces";

	public Animator PileAnimator;

	public bool IsPileDown
	{
		get
		{
			return MainSceneHandler.Instance.AchievementIsDone (AchievementsConst.SC_008_PILE_FALLS);
		}
	}

	public bool IsRobotKicked
	{
		get
		{
			return MainSceneHandler.Instance.AchievementIsDone (AchievementsConst.SC_008_ROBOT_KICKED_1);
		}
	}

	public bool IsRobotFirstChatDone
	{
		get
		{
			return MainSceneHandler.Instance.AchievementIsDone (AchievementsConst.SC_008_ROBOT_CHAT_GAME_DONE);
		}
	}

	public bool IsRobotSecondKicked
	{
		get
		{
			return MainSceneHandler.Instance.AchievementIsDone (AchievementsConst.SC_008_ROBOT_KICKED_2);
		}
	}

	public bool IsRobotCompleted
	{
		get
		{
			return MainSceneHandler.Instance.AchievementIsDone (AchievementsConst.SC_008_GAME_002_DONE);
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		string cutsceneId = null;
		// Checks run from the latest stage back to the first, so the furthest stage wins: with the
		// pile down and the first kick done but the chat game not done, cutscene 015 plays.
		if (IsRobotCompleted)
		{
			cutsceneId = Sc008CutScenes.CUTSCENE019;
		}
		else if(IsRobotSecondKicked)
		{
			cutsceneId = Sc008CutScenes.CUTSCENE017;
		}
		else if(IsRobotFirstChatDone)
		{
			cutsceneId = Sc008CutScenes.CUTSCENE016;
		}
		else if(IsRobotKicked)
		{
			cutsceneId = Sc008CutScenes.CUTSCENE015;
		}
		else if(IsPileDown)
		{
			cutsceneId = Sc008CutScenes.CUTSCENE013;
		}
		else
		{
			cutsceneId = Sc008CutScenes.CUTSCENE002;
		}

		MainSceneHandler.Instance.PlayCutscene (cutsceneId);
	}

	public void DoIt (object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
	{
		// The callback is kept until HandleEvent receives this animation's finish event.
		m_onFinish = onFinish;
		MainSceneHandler.Instance.AddEventHandler (this);
		PileAnimator.Play (ANIM_PILE_DOWN);
	}

	public void StopAction ()
	{
	}

	public void HandleEvent (SceneEvent theEvent)
	{
		if (AnimationEventsBehaviour.EVENT_ANIMATION_FINISH == theEvent.Key)
		{
			var theAnim = theEvent.EventData as string;
			// Only the pile's own animation ends the action; other animations finishing are
			// ignored, and the handler stays registered.
			if (!string.IsNullOrEmpty (theAnim) && theAnim == ANIM_PILE_DOWN)
			{
				MainSceneHandler.Instance.RemoveEventHandler (this);
				if (null != m_onFinish)
				{
					m_onFinish (null, false);
				}
			}
		}
	}

	private void Start()
	{
		if (IsPileDown)
		{
			// Plays from normalized time PositiveInfinity instead of the start, for a pile already
			// recorded as fallen when the scene loads.
			PileAnimator.Play (ANIM_PILE_DOWN, 0, float.PositiveInfinity);
		}
	}

	private Action<IEnumerable<ActionParametered>, bool> m_onFinish;
}
