/*
 * Builds this scene's only cutscene on request. Awake fills a key-to-builder map, and
 * BuildCutscene looks up the key and runs the builder with the caller's data.
 */
using System.Collections.Generic;

using UnityEngine;

using SC009 = Sc009SceneConfig;

public class Sc009CutScenes : CutsceneBehaviour {
	#region constants
	public const string CUTSCENE001 = "csc_009_001";
	#endregion
	#region typedefs
	private delegate Cutscene BuildScene( object data );
	#endregion
	#region fields
	/// <summary>
	/// Keyed by object, but only string constants are added. Lookups therefore match by string
	/// equality.
	/// </summary>
	private  Dictionary<object, BuildScene> cutscenesBuilders;
	#endregion
	#region constructors
	#endregion
	#region privateProperties
	#endregion
	#region publicMethods

	override protected Cutscene BuildCutscene( string key, object data = null ) {
		// An unknown key returns null instead of throwing. The map stays null until Awake has run.
		return cutscenesBuilders.ContainsKey( key ) ? cutscenesBuilders[key]( data ) : null;
	}
	#endregion
	#region privateMethods
	private void Awake() {
		this.cutscenesBuilders = new Dictionary<object, BuildScene>() {
			{ CUTSCENE001, GetCutscene001 },
		};
	}

	/// <summary>
	/// The first step marks the puzzle fixed; the second step's null data lets Sc009SceneConfig load
	/// the next scene.
	/// </summary>
	private Cutscene GetCutscene001( object data ) {
		return new Cutscene( CUTSCENE001, new ActionParametered[] {
			new ActionParametered(this, MainSceneHandler.Instance.SceneConfig, (int)BabelConsts.ACHIEVEMENTS.SC009_PUZZLE_FIXED)
			,new ActionParametered(this, MainSceneHandler.Instance.SceneConfig, null)
		}, true);
	}
	#endregion	
}
