/*
 * Shows or hides the GameObject held in Root, hiding it when Unity wakes the component.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sc002TeletransportClueBehaviour : MonoBehaviour
{
    public GameObject Root;
    
    private Transform root;

    public Sc002TeletransportClueBehaviour()
    {

    }

    public void Show()
    {
        // Activating Root also shows its children, except those deactivated themselves.
        Root.SetActive(true);
    }

    public void Hide()
    {
        Root.SetActive(false);
    }
    
    private void Awake()
    {
        Hide();
    }
}
