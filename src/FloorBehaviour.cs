/*
 * Turns a click on the floor into a move order for Mover. The click's screen point becomes a world
 * point, is clamped to FloorBounds on the chosen axes, and takes the mover's current z, then goes
 * to MainSceneHandler as a single action whose actor is Mover.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FloorBehaviour : MonoBehaviour, IPointerClickHandler
{
    public const string EVENT_KEY_FLOOR = "event_floor";

    public CharacterMoverBehaviour          Mover;
    public BoxCollider2D                    FloorBounds;
    public bool                             ClampX      = true;
    public bool                             ClampY      = true;
    public bool                             CollapseZ   = true;

	/// <summary>
	/// Entry for event triggers that pass BaseEventData; data that is not PointerEventData is
	/// ignored.
	/// </summary>
	public void OnClick (BaseEventData eventData)
	{
        PointerEventData    pointerEventData    = eventData as PointerEventData;
        if(null != pointerEventData)
        {
            OnPointerClick(pointerEventData);
        }
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        Vector3             absolutePosition    = eventData.enterEventCamera.ScreenToWorldPoint(eventData.position);
        absolutePosition                        = ApplyLimits(Mover.transform.position, absolutePosition);
        // Enqueued with clear left true, so the move replaces queued actions unless an unstoppable
        // cutscene is playing, in which case it is dropped.
        MainSceneHandler.Instance.EnqueueActions(new ActionParametered[]{ new ActionParametered(this, Mover, absolutePosition)});
    }

    /// <summary>
    /// For example, bounds from 0 to 10 on x and a click at x 12 give x 10. Without FloorBounds
    /// only the z rule applies.
    /// </summary>
    private Vector3 ApplyLimits(Vector3 original, Vector3 newPosition)
    {
        Vector3         result  = newPosition;

        if(null != FloorBounds)
        {
            if(ClampX)
            {
                result.x        = NumbersUtil.Clamp(result.x, FloorBounds.bounds.min.x, FloorBounds.bounds.max.x);
            }

            if(ClampY)
            {
                result.y        = NumbersUtil.Clamp(result.y, FloorBounds.bounds.min.y, FloorBounds.bounds.max.y);
            }
        }

        if(CollapseZ)
        {
            // Keeps the mover on its own depth plane instead of the clicked point's z.
            result.z            = original.z;
        }

        return result;
    }
}
