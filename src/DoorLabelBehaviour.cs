/*
 * Shows a door label as on or off according to a game-wide achievement. While registered, a drop
 * event for ExpectedItem sets the achievement, takes the item out of the inventory and switches
 * the label on. It stops listening after the first matching drop.
 */
using UnityEngine;

public class DoorLabelBehaviour : MonoBehaviour, ISceneEventHandler
{
    public BabelConsts.ITEM             ExpectedItem;
    public BabelConsts.ACHIEVEMENTS     Achievement;
    public GameObject                   WhenOn;
    public GameObject                   WhenOff;

    public bool                         On
    {
        get
        {
            return MainSceneHandler.Instance.AchievementIsDone((int)Achievement);
        }
    }

    public void HandleEvent(SceneEvent theEvent)
    {
        // Only the dropped item's id is compared; no other field of the drop data is checked.
        if(BabelConsts.EVENT_ITEM_DROP.Equals(theEvent.Key))
        {
            DropEventParameters         parameters      = (DropEventParameters)theEvent.EventData;
            if(parameters.ItemDropped.Id == ExpectedItem)
            {
                GrantAchievement();
            }
        }
    }

    void Start()
    {
        UpdateOnOff();
        MainSceneHandler.Instance.AddEventHandler(this);
    }

    private void UpdateOnOff()
    {
        WhenOn.SetActive(On);
        // WhenOff always takes the opposite of WhenOn's own active flag.
        WhenOff.SetActive(!WhenOn.activeSelf);
    }

    private void GrantAchievement()
    {
        // Unregisters first so later drops of the same item do nothing. Remove then raises
        // EVENT_REMOVE_ITEM and saves the inventory.
        MainSceneHandler.Instance.RemoveEventHandler(this);
        MainSceneHandler.Instance.AchievementSetDone((int)Achievement);
        MainSceneHandler.Instance.Persistent.Remove(ExpectedItem);
        UpdateOnOff();
    }
}
