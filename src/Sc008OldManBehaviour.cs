/*
 * Drives the old man who opens the quiz. At scene start and on click it plays cutscene 004 until
 * the quiz achievement is set; after that a click plays cutscene 005 and Start deactivates the
 * object. As an action it either speaks one line and waits for the next-text event, or deactivates
 * itself and finishes at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc008OldManBehaviour: MonoBehaviour, ISceneEventHandler, IActionParametered {

    #region actions identifiers
    public enum ACTIONS_KEY
    {
		CHAT1,
		DISAPPEAR,
    }
    #endregion

	public void OnClick(BaseEventData eventData)
	{
		if (MainSceneHandler.Instance.AchievementIsDone(AchievementsConst.SC_008_GAME_001_DONE))
		{
			MainSceneHandler.Instance.PlayCutscene(Sc008CutScenes.CUTSCENE005);
		}
		else
		{
			MainSceneHandler.Instance.PlayCutscene(Sc008CutScenes.CUTSCENE004);
		}
	}

	public void DoIt (object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
	{
		var key = (Sc008OldManBehaviour.ACTIONS_KEY)data;
		bool addEventHandler = false;
		switch (key)
		{
		case Sc008OldManBehaviour.ACTIONS_KEY.CHAT1:
			MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("02_BAZ_004", false, ChatTextData.ChatTextHAligh.RIGHT));
			addEventHandler = true;
			break;
		case Sc008OldManBehaviour.ACTIONS_KEY.DISAPPEAR:
			this.gameObject.SetActive(false);
			break;
		}
		
		if (addEventHandler)
		{
			MainSceneHandler.Instance.AddEventHandler(this);
			this.onFinish = onFinish;
		}
		else
		{
			// Reached by DISAPPEAR and by values outside the enum; onFinish must not be null here.
			onFinish(null, false);
		}
	}

	public void StopAction ()
	{
	}

	public void HandleEvent (SceneEvent sceneEvent)
	{
		string eventData = sceneEvent.EventData as string;
		if (null != eventData)
		{
			// Only the next-text signal completes the line. Other string data is ignored, and the
			// handler stays registered.
			switch(eventData)
			{
			case BabelConsts.EVENT_DATA_TEXT_NEXT:
				MainSceneHandler.Instance.RemoveEventHandler(this);
				onFinish(null, false);
				break;
			}
		}
	}

	private void Start ()
	{
		// Runs once when the scene starts, so the quiz intro begins without a click until the quiz
		// achievement is set.
		if (MainSceneHandler.Instance.AchievementIsDone(AchievementsConst.SC_008_GAME_001_DONE))
		{
			this.gameObject.SetActive(false);
		}
		else
		{
			MainSceneHandler.Instance.PlayCutscene(Sc008CutScenes.CUTSCENE004);
		}
	}

	private Action<IEnumerable<ActionParametered>, bool> onFinish;
}
