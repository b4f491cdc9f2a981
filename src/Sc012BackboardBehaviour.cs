/*
 * Shows a board on which a copy of a mailing package follows the pointer during a drag. On drop,
 * the board checks whether the dragged package's Id matches the one the receiver expects.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc012BackboardBehaviour : MonoBehaviour {
	public Sc012DraggedItemBehaviour DraggedItem;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void DragStarted (Sc012MailingPackageBehaviour package, PointerEventData eventData)
	{
		DraggedItem.Show(package);
		ItemToPointer(eventData);
	}

	public void Dragged (Sc012MailingPackageBehaviour package, PointerEventData eventData)
	{
		ItemToPointer(eventData);
	}

	public void DragEnded (Sc012MailingPackageBehaviour package, PointerEventData eventData)
	{
		DraggedItem.Hide();
	}

	void Awake()
	{
		// The board starts hidden until Show is called.
		Hide();
	}


	public void OnDrop(Sc012MailingReceiverBehaviour receiver, PointerEventData eventData)
	{
		// The result is false when the receiver expects nothing, without reading DraggedItem. The
		// outcome is only logged.
		bool result = (null != receiver.Receiver.PackageExpected && DraggedItem.Package.Id == receiver.Receiver.PackageExpected.Id);
		Debug.Log(result);
	}


	private void ItemToPointer(PointerEventData pointerData)
	{
		Vector3 newPos = pointerData.pressEventCamera.ScreenToWorldPoint (pointerData.position);
		// Keeps the item's own depth, so only its screen-plane position follows the pointer.
		newPos.z = DraggedItem.transform.position.z;
		DraggedItem.transform.position = newPos;
	}
}
