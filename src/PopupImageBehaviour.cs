/*
 * Shows a sprite at native size in a popup. The popup is reached through a static Instance, which
 * Awake sets and the getter otherwise fills by searching the scene. Awake also hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupImageBehaviour : MonoBehaviour {

	public Image Image;
	public GameObject Root;

	private static PopupImageBehaviour instance;

	private Transform root;

	public PopupImageBehaviour() {}

	public static PopupImageBehaviour Instance
	{
		get {
			if (null == instance)
			{
				instance = FindObjectOfType<PopupImageBehaviour>();
			}
			return instance;
		}
	}

	public void Show(Sprite sprite) {
		Image.sprite = sprite;
		// Sizes the Image to the sprite's own pixel dimensions, so it must follow the sprite
		// assignment.
		Image.SetNativeSize();
		Root.SetActive(true);
	}

	public void Hide() {
		Root.SetActive(false);
	}

	private void Awake() {
		instance = this;
		Hide();
	}
}
