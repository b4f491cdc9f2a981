/*
 * Provides an empty scene config for the third scene and a component that writes a debug line for
 * each item drop event.
 */
using UnityEngine;

public class Sc003SceneConfig : SceneConfig
{
}

/// <summary>
/// It registers itself in Awake and is never removed.
/// </summary>
public class Sc003TestDrop : MonoBehaviour, ISceneEventHandler
{
    public void HandleEvent(SceneEvent theEvent)
    {
        switch (theEvent.Key)
        {
            case BabelConsts.EVENT_ITEM_DROP:
                {
                    // The data is cast directly to DropEventParameters, so a drop event carrying
                    // other data throws here. A drop onto nothing logs "none".
                    DropEventParameters dropParameters = (DropEventParameters)theEvent.EventData;
                    Debug.Log(dropParameters.ItemDropped.Id + " --> " + (dropParameters.ItemDroppedOn != null ? dropParameters.ItemDroppedOn.Id.ToString() : "none"));
                }
                break;
            default:
                break;
        }        
    }

    void Awake()
    {
        MainSceneHandler.Instance.AddEventHandler(this);
    }
}
