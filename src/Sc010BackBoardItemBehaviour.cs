/*
 * One board entry. Init links it to its board and its data and shows the data's image; a click is
 * forwarded to the board.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc010BackBoardItemBehaviour : MonoBehaviour {

	#region fields
	public SpriteRenderer Sprite;
	#endregion
	#region constructor
	#endregion
	#region publicProperties
	public Sc010BackBoardBehaviour BackBoard { get; private set; }

	public Sc010InterviewedData InterviwedData { get; private set; }

	#endregion
	#region publicMethods

	public void Init( Sc010BackBoardBehaviour backBoard, Sc010InterviewedData interviwedData ) {
		this.BackBoard = backBoard;
		this.InterviwedData = interviwedData;

		this.Sprite.sprite = interviwedData.Image;
	}

	public void OnClick( BaseEventData eventData ) {
		// BackBoard is set only by Init, so a click relies on Init having run.
		BackBoard.OnClick( this );
	}
	#endregion
}
