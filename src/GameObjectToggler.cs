using UnityEngine;

/// <summary>
/// Shows and hides ToggleTo, or its own object when ToggleTo is not set.
/// </summary>
public class GameObjectToggler : MonoBehaviour, IGameObjectToggler
{
    public GameObject   ToggleTo;

    public void Show()
    {
        Target.SetActive(true);
    }

    public void Hide()
    {
        Target.SetActive(false);
    }

    private GameObject Target
    {
        get
        {
            return null != ToggleTo ? ToggleTo : gameObject;
        }
    }
}
