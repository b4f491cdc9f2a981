using UnityEngine;

/// <summary>
/// Put on an animated object so that its clips' events reach the scene: the engine calls these
/// methods by name with the clip event's string argument.
/// </summary>
public class AnimationEventsBehaviour : MonoBehaviour
{
    public const string                 EVENT_ANIMATION_FINISH      = "event_animation_finish";

    /// <summary>
    /// A chat text event carrying arg, as awaited by "item_give", "mailing_serve", "disappear" and
    /// "barrier_disappear".
    /// </summary>
    public void RaiseTextEvent(string arg)
    {
        MainSceneHandler.Instance.RaiseEvent(new SceneEvent(BabelConsts.EVENT_TEXT, arg, this));
    }

    /// <summary>
    /// An animation finish event carrying arg, as awaited by "elevator_open", "metal_pieces" and
    /// "kick".
    /// </summary>
    public void RaiseFinishEvent(string arg)
    {
        MainSceneHandler.Instance.RaiseEvent(new SceneEvent(EVENT_ANIMATION_FINISH, arg, this));
    }
}
