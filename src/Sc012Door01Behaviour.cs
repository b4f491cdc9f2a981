/*
 * A clickable door: a click plays mailing cutscene 001, and when that cutscene reaches the door,
 * DoIt loads the scene named NextLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Sc012Door01Behaviour : MonoBehaviour, IActionParametered {

	public string NextLevel;

	public void OnClick(BaseEventData eventData){
		MainSceneHandler.Instance.PlayCutscene(Sc012CutScenes.CUTSCENE001, this);
	}

	public void DoIt(object sender, object data, System.Action<IEnumerable<ActionParametered>, bool> onFinish){
        Application.LoadLevel(NextLevel);
    }

    public void StopAction()
    {
	}
}
