/*
 * Fills a board of clickable items with interview data. When an item is clicked, the board starts
 * the scene's first game with that item's data.
 */
using System.Collections.Generic;

using UnityEngine;


public class Sc010BackBoardBehaviour : MonoBehaviour {
	#region fields
	public List<Sc010InterviewedData> InterviwedData;

	#endregion
	#region constructor
	#endregion
	#region publicProperties
	#endregion
	#region publicMethods
	#endregion
	#region privateProperties
	#endregion
	#region privateMethods
	private void Awake() {
		using ( IEnumerator<Sc010BackBoardItemBehaviour> itemsEnum = new List<Sc010BackBoardItemBehaviour>( GetComponentsInChildren<Sc010BackBoardItemBehaviour>() ).GetEnumerator() )
		using ( IEnumerator<Sc010InterviewedData> dataEnum = InterviwedData.GetEnumerator() ) {
			// Pairs child items with data entries in order and stops at the shorter list. Items
			// left without data are never initialised.
			while ( itemsEnum.MoveNext() && dataEnum.MoveNext() ) {
				itemsEnum.Current.Init( this, dataEnum.Current );
			}
		}
	}

	public void OnClick( Sc010BackBoardItemBehaviour item ) {
		// The cast throws if the current scene config is not an Sc010SceneConfig.
		Sc010SceneConfig sceneConfig = (Sc010SceneConfig) MainSceneHandler.Instance.SceneConfig;
		sceneConfig.Game1.Play( item.InterviwedData );
	}
	#endregion
}
