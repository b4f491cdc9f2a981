/*
 * Shows the dragged package's Id on a label under Root, and Awake starts it hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sc012DraggedItemBehaviour : MonoBehaviour {
    public Text Label;
    public GameObject Root;

    public Sc012MailingPackageBehaviour Package { get; private set; }

    public void Show(Sc012MailingPackageBehaviour package) {
        Package = package;
        Label.text = package.Id.ToString();
        Root.SetActive(true);
    }

    /// <summary>
    /// Package stays set, so it still names the last shown package after hiding.
    /// </summary>
    public void Hide() {
        Root.SetActive(false);
    }

    void Awake() {
        Hide();
    }
}
