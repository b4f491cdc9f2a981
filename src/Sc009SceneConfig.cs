using UnityEngine;
using System.Collections.Generic;

public class Sc009SceneConfig : SceneConfig {
	#region constructor
	#endregion

	#region publicMethods
	#endregion

	/// <summary>
	/// Every action, whatever its data, loads the next scene.
	/// </summary>
	protected override void DoItParametered( object sender, object data, System.Action<System.Collections.Generic.IEnumerable<ActionParametered>, bool> onFinish ) {
		Application.LoadLevel( this.NextScene );
	}
}
