/*
 * Applies the same show and hide toggle to another Root GameObject, hidden on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sc002TeletransportPanelBehaviour : MonoBehaviour
{
    public GameObject Root;

    private Transform root;

    public Sc002TeletransportPanelBehaviour()
    {

    }

    public void Show()
    {
        Root.SetActive(true);
    }

    public void Hide()
    {
        Root.SetActive(false);
    }

    private void Awake()
    {
        // Hiding here keeps Root invisible until some caller invokes Show.
        Hide();
    }
}
