/*
 * A click plays CUTSCENE001 with this door as its data. That cutscene walks the character to the
 * door and then calls DoIt, which loads NextLevel and ignores its arguments.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

public class Sc010DoorBehaviour : MonoBehaviour, IActionParametered {
	#region fields
	public string NextLevel;
	#endregion
	#region constructor
	#endregion
	#region publicProperties
	#endregion
	#region publicMethods
	public void OnClick( BaseEventData eventData ) {
		MainSceneHandler.Instance.PlayCutscene( Sc010CutScenes.CUTSCENE001, this );
	}

	public void DoIt( object sender, object data, System.Action<IEnumerable<ActionParametered>, bool> onFinish ) {
		Application.LoadLevel( this.NextLevel );
	}

	public void StopAction() {
	}
	#endregion
}
