/*
 * Shows incoming calls by passing the CallData of each EVENT_CALL_IN scene event to CurrentCall.
 */
using UnityEngine;

public class CallBehaviour : MonoBehaviour, ISceneEventHandler
{
    public CurrentCallBehaviour     CurrentCall;

    public void HandleEvent(SceneEvent theEvent)
    {
        switch(theEvent.Key)
        {
            case BabelConsts.EVENT_CALL_IN:
                // The event data must be a CallData, or the cast throws.
                CurrentCall.CallIn((CallData)theEvent.EventData);
                break;
            default:
                break;
        }
    }

    void Awake()
    {
        // Registration is queued and takes effect at the next LateUpdate of MainSceneHandler.
        MainSceneHandler.Instance.AddEventHandler(this);
    }
}

public class CallData
{
    public Sprite       CallerImage;
    public string       Cutscene;
    public object       CutsceneData;
}
