/*
 * Keeps the player's inventory and achievement flags in PlayerPrefs and also runs as a sequencer
 * action. The inventory is a list with no duplicates, saved as comma-separated item integers after
 * each change, and every successful Add or Remove raises an item event through MainSceneHandler.
 * Achievements are one bit mask of type long per scene id, stored as a decimal string. DoIt
 * normally reports completion at once. For AddAndWait on a new item, it registers itself as a
 * scene event handler and holds the callback until a chat text event carrying "item_give" arrives.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class BabelsPersistent : ISceneEventHandler, IActionParametered
{
    private const string PREFS_KEY_INVENTORY        = "babels_inventory";

    /// <summary>
    /// Ordered list; Add refuses an item already present, and Save writes the items in this order.
    /// </summary>
    private IList<BabelConsts.ITEM>                 inventory;
    /// <summary>
    /// Completion callback held back by AddAndWait; DoOnFinish releases it once.
    /// </summary>
    private Action<IEnumerable<ActionParametered>, bool> OnFinish;

    /// <summary>
    /// Restores the saved inventory right away, so Inventory and Owned reflect earlier sessions as
    /// soon as the object exists.
    /// </summary>
    public BabelsPersistent()
    {
        inventory                                       = new List<BabelConsts.ITEM>();
        Load();
    }

	public IEnumerable<BabelConsts.ITEM> Inventory
    {
        get
        {
            return inventory;
        }
    }

    /// <summary>
    /// Returns true only when the item was absent. A duplicate returns false with no event and no
    /// save. The event and the save happen after the lock is released.
    /// </summary>
    public bool Add(BabelConsts.ITEM item)
    {
        bool        result  = false;
        lock(this)
        {
            if(!inventory.Contains(item))
            {
                inventory.Add(item);
                result          = true;
            }
        }

        if(result)
        {
            MainSceneHandler.Instance.RaiseEvent(new SceneEvent(BabelConsts.EVENT_ADD_ITEM, item));
	        Save();
        }
        return result;
    }

	/// <summary>
	/// List.Remove drops the first match and returns false when the item is absent, in which case
	/// no event is raised and nothing is saved.
	/// </summary>
	public bool Remove(BabelConsts.ITEM item)
    {
        bool        result;
        lock(this)
        {
	        result = inventory.Remove(item);
        }

	    if(result)
	    {
	        MainSceneHandler.Instance.RaiseEvent(new SceneEvent(BabelConsts.EVENT_REMOVE_ITEM, item));
	        Save();
	    }

	    return result;
    }

	public bool Owned(BabelConsts.ITEM item)
    {
	    return inventory.Contains(item);
    }

    /// <summary>
    /// Completion is reported immediately with (null, false) except when AddAndWait actually adds a
    /// new item. Null data or data of another type only logs a warning and still finishes.
    /// </summary>
    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        PersistentParameters        parameters  = data as PersistentParameters;
        // With no callback there is nothing to invoke, and the else branch below stores null in
        // OnFinish.
        bool                        invokeOnFinishNow = null != onFinish;

        if(null != parameters)
        {
            switch(parameters.Action)
            {
                case PersistentParameters.PersistentAction.Add:
                {
                    Add(parameters.Item);
                    break;
                }

                case PersistentParameters.PersistentAction.AddAndWait:
                {
                    // Only a new item waits for "item_give"; Add's event is queued, so the handler
                    // registered here is active when it is dispatched.
                    if(Add(parameters.Item))
                    {
                        MainSceneHandler.Instance.AddEventHandler(this);
                        invokeOnFinishNow   = false;
                    }
                    break;
                }

                case PersistentParameters.PersistentAction.Remove:
                {
                    Remove(parameters.Item);
                    break;
                }

                default:
                {
                    Debug.LogWarningFormat("Not implemented: {0}", parameters.Action);
                    break;
                }
            }
        }
        else
        {
            Debug.LogWarningFormat("data expected as {0}, but it is: {1}", typeof(PersistentParameters).ToString(), null != data ? data.GetType().ToString() : "null");
        }


        if(invokeOnFinishNow)
        {
            onFinish.Invoke(null, false);
        }
        else
        {
            // Reached when the wait started or when there is no callback. Any callback still
            // pending from an earlier wait is replaced.
            OnFinish    = onFinish;
        }
    }

    public void StopAction()
    {
        
    }

    /// <summary>
    /// ORs in the bit. For example, index 5 gives mask 32, so a stored "0" becomes "32". The event
    /// is raised even when the bit was already set.
    /// </summary>
    public void AchievementSetDone(int sceneId, int achievementIndex)
    {
        SetAchievement(sceneId, GetAchievement(sceneId) | GetAchievementMask(achievementIndex));
        MainSceneHandler.Instance.RaiseEvent(new SceneEvent(BabelConsts.EVENT_ACHIEVEMENT, AchievementEventData.NewDataDone(achievementIndex, sceneId), this));
    }

    /// <summary>
    /// Clears only this bit by ANDing with the complement mask. For example, "40" with index 3
    /// becomes "32".
    /// </summary>
    public void AchievementSetUndone(int sceneId, int achievementIndex)
    {
        SetAchievement(sceneId, GetAchievement(sceneId) & ~GetAchievementMask(achievementIndex));
        MainSceneHandler.Instance.RaiseEvent(new SceneEvent(BabelConsts.EVENT_ACHIEVEMENT, AchievementEventData.NewDataUndone(achievementIndex, sceneId), this));
    }

    public bool AchievementIsDone(int sceneId, int achievementIndex)
    {
        return 0 != (GetAchievement(sceneId) & GetAchievementMask(achievementIndex));
    }

    /// <summary>
    /// Any other event key, or a text event with other data, leaves the wait in place. Removal is
    /// queued by MainSceneHandler and takes effect in its next LateUpdate.
    /// </summary>
    public void HandleEvent(SceneEvent theEvent)
    {
        switch(theEvent.Key)
        {
            case BabelConsts.EVENT_TEXT:
            {
                if("item_give".Equals(theEvent.EventData))
                {
                    MainSceneHandler.Instance.RemoveEventHandler(this);
                    DoOnFinish();
                }
                break;
            }
            default:
                break;
        }
    }

    private void Load()
    {
        lock(this)
        {
            DeserializeInventory();
        }
    }

    /// <summary>
    /// For example, [INFO_CARD, CLIP] is written as "0,3". An empty inventory writes an empty
    /// string.
    /// </summary>
    private void Save()
    {
        lock(this)
        {
            StringBuilder   items   = new StringBuilder();
            using(IEnumerator<BabelConsts.ITEM>   enumerator  = inventory.GetEnumerator())
            {
                if(enumerator.MoveNext())
                {
                    while(true)
                    {
                        items.Append((int)enumerator.Current);
                        if(!enumerator.MoveNext())
                        {
                            break;
                        }
                        else
                        {
                            items.Append(",");
                        }
                    }
                }
            }

            PlayerPrefs.SetString(PREFS_KEY_INVENTORY, items.ToString());
            PlayerPrefs.Save();
        }
    }

    private void DeserializeInventory()
    {
        inventory.Clear();

        // RemoveEmptyEntries turns an empty or missing value into an empty inventory. A
        // non-numeric entry makes int.Parse throw.
        foreach(string item in PlayerPrefs.GetString(PREFS_KEY_INVENTORY, string.Empty).Split(new char[]{ ','}, StringSplitOptions.RemoveEmptyEntries))
        {
            inventory.Add((BabelConsts.ITEM)(int.Parse(item)));
        }
    }

    private long GetAchievement(int sceneId)
    {
        // A scene with no stored key reads as "0", meaning no achievements.
        return long.Parse(PlayerPrefs.GetString(GetAchievementPrefsKey(sceneId), "0"));
    }

    private void SetAchievement(int sceneId, long achievement)
    {
        PlayerPrefs.SetString(GetAchievementPrefsKey(sceneId), achievement.ToString());
        PlayerPrefs.Save();
    }

    private string GetAchievementPrefsKey(int sceneId)
    {
        // MainSceneHandler uses scene id 0 for game-wide achievements, giving the key
        // "babels_0_achievement".
        return string.Format("babels_{0}_achievement", sceneId);
    }

    private long GetAchievementMask(int achievementIndex)
    {
        // C# uses only the low six bits of a shift count for long, so index 64 would map back to
        // bit 0.
        return 1L << achievementIndex;
    }

    private void DoOnFinish()
    {
        if(null != OnFinish)
        {
            // The field is cleared before the call, so a callback that starts a new wait keeps its
            // new callback, and a repeated call does nothing.
            Action<IEnumerable<ActionParametered>, bool>    localOnFinish   = OnFinish;
            OnFinish                                                        = null;

            localOnFinish.Invoke(null, false);
        }
    }
}

/// <summary>
/// Data object that DoIt expects, naming the operation and the item it applies to.
/// </summary>
public class PersistentParameters
{
    public enum PersistentAction
    {
        Add,
        Remove,
        AddAndWait
    }

    public PersistentParameters(PersistentAction action, BabelConsts.ITEM item)
    {
        Action  = action;
        Item    = item;
    }

    public PersistentAction                         Action  { get; set; }
    public BabelConsts.ITEM                         Item    { get; set; }
}
