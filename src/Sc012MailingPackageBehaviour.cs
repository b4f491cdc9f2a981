/*
 * A draggable package tile: Init stores the board and the package data and shows the id, then each
 * drag stage is forwarded to the board.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Sc012MailingPackageBehaviour : MonoBehaviour, IEventSystemHandler, IDragHandler, IBeginDragHandler, IEndDragHandler{

	public int Id { get { return Package.Id; } }

    public UnityEngine.UI.Text TxtBox;
    public Sc012BoardBehaviour Backboard { get; private set; }
	public Sc012MailingPackage Package { get; private set; }

	/// <summary>
	/// Must run before any drag, because the drag handlers and the Id property dereference
	/// Backboard and Package.
	/// </summary>
	public void Init(Sc012BoardBehaviour backboard, Sc012MailingPackage package){
		Backboard = backboard;
		Package = package;
		TxtBox.text = Id.ToString ();
	}

	public void OnBeginDrag(PointerEventData eventData){
		Backboard.DragStarted (this, eventData);
	}

	public void OnDrag(PointerEventData eventData){
		Backboard.Dragged (this, eventData);
	}

	public void OnEndDrag(PointerEventData eventData){
		Backboard.DragEnded (this, eventData);
	}
}
