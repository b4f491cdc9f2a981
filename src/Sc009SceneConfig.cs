using UnityEngine;
using System.Collections.Generic;

public class Sc009SceneConfig : SceneConfig {
	#region constructor
	#endregion

	#region publicMethods
	#endregion

	/// <summary>
	/// Every action that reaches it loads the next scene; an int is an achievement and stops in
	/// SceneConfig.DoIt.
	/// </summary>
	protected override void DoItParametered( object sender, object data, System.Action<System.Collections.Generic.IEnumerable<ActionParametered>, bool> onFinish ) {
		Application.LoadLevel( this.NextScene );
	}
}
