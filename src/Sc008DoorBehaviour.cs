/*
 * OnClick plays CUTSCENE003 with this door as data, and that cutscene's last step calls DoIt. DoIt
 * plays CUTSCENE009 when the Sc008SceneConfig's PuzzleOwned flag is set, and otherwise loads
 * NextLevel. The SceneConfig property casts the current config on each read, so a config of
 * another type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc008DoorBehaviour : MonoBehaviour, IActionParametered
{
	//si encuentra la pieza, pista al jugador para que salga por la otra puerta     
	public string NextLevel = null;
	public void OnClick (BaseEventData eventData)
	{
		MainSceneHandler.Instance.PlayCutscene (Sc008CutScenes.CUTSCENE003, this);     
	}       

	public void DoIt (object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
	{
		if (SceneConfig.PuzzleOwned)
		{
			MainSceneHandler.Instance.PlayCutscene (Sc008CutScenes.CUTSCENE009);     
		}
		else
		{
			Application.LoadLevel (NextLevel);
		}
	}
	public void StopAction()
	{}

	Sc008SceneConfig SceneConfig{
		get{ return (Sc008SceneConfig)MainSceneHandler.Instance.SceneConfig;}
	}
}
