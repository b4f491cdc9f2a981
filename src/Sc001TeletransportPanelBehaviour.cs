/*
 * Shows or hides the GameObject assigned to Root, starting it hidden.
 */
using UnityEngine;
using UnityEngine.UI;


public class Sc001TeletransportPanelBehaviour : MonoBehaviour
{
    public GameObject Root;

    private Transform root;

    public Sc001TeletransportPanelBehaviour()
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
        // Root must be assigned before this component loads, or this SetActive call throws.
        Hide();
    }

}
