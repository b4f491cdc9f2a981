/*
 * Clicking deactivates this component's own GameObject, hiding it and its children.
 */
using UnityEngine;

public class Sc014BtnPlayBehaviour : MonoBehaviour {
    public void OnClick() {
        gameObject.SetActive(false);
    }
}
