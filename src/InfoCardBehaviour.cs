/*
 * Toggles a card's Root object on and off, starting hidden once Awake runs.
 */
using UnityEngine;

public class InfoCardBehaviour : MonoBehaviour {

	public GameObject Root;

	private Transform root;

	public InfoCardBehaviour() {}

	public void Show() {
		Root.SetActive(true);
	}

	public void Hide() {
		Root.SetActive(false);
	}

	private void Awake() {
		Hide();
	}
}
