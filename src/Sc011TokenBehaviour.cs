/*
 * A draggable puzzle token that takes its position at Init as its correct position. OnDrag moves
 * it under the pointer along the allowed axes. OnDrop raises PLACED when the token lands within
 * AllowedDropDiff of that position. The token listens to its own events, so its HandleEvent snaps
 * it into place, while other listeners such as the puzzle join through AddListener. RemoveListener
 * only queues a removal, and RaiseEvent drops queued listeners before notifying the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc011TokenBehaviour : MonoBehaviour, Sc011ITokenEventListener
{
    /// <summary>
    /// Z is locked by default, so a dragged token keeps its depth.
    /// </summary>
    public bool Zfreedom;
    public bool Xfreedom = true;
    public bool Yfreedom = true;
    /// <summary>
    /// Distance limit, in world units on the x/y plane, for a drop to count as placed.
    /// </summary>
    public float AllowedDropDiff = 1f;

    public Vector3 CorrectPosition { get; private set; }
    public bool Placed { get; private set; }

    private HashSet<Sc011ITokenEventListener> eventListeners = new HashSet<Sc011ITokenEventListener>();
    private HashSet<Sc011ITokenEventListener> eventListenersToRemove = new HashSet<Sc011ITokenEventListener>();

    #region Public methods
    public void Init(bool placed = false)
    {
        this.CorrectPosition = transform.position;
        this.Placed = placed;
        lock (eventListeners)
        {
            // Clearing drops listeners from an earlier board; adding itself again keeps the
            // snap-into-place handler registered.
            eventListeners.Clear();
            eventListeners.Add(this);
        }
    }

    public void OnDrag(BaseEventData data)
    {
        PointerEventData pointerData = data as PointerEventData;
        if (false == this.Placed && null != pointerData)
        {
            // The press camera stays set while the pointer leaves the token; the enter camera does
            // not.
            Vector3 vec = pointerData.pressEventCamera.ScreenToWorldPoint(pointerData.position);
            // A locked axis keeps the token's current coordinate; e.g. with Yfreedom false the
            // token only slides sideways.
            if (false == Xfreedom)
            {
                vec.x = transform.position.x;
            }
            if (false == Yfreedom)
            {
                vec.y = transform.position.y;
            }
            if (false == Zfreedom)
            {
                vec.z = transform.position.z;
            }
            transform.position = vec;
        }
    }

    public void OnDrop(BaseEventData data)
    {
        PointerEventData pointerData = data as PointerEventData;
        if (false == this.Placed && null != pointerData)
        {
            // Z is ignored. With correct (0,0) and actual (0.6,0.8) the distance is 1.0, which
            // fails the default limit of 1 because the test is strictly less-than.
            Vector2 correct = new Vector2(CorrectPosition.x, CorrectPosition.y);
            Vector2 actual = transform.position;
            float diff = (correct - actual).magnitude;
            if (diff < AllowedDropDiff)
            {
                RaiseEvent(new Sc011TokeEventData(Sc011TokeEventType.PLACED, this));
            }
        }
    }
    #endregion

    #region Sc011ITokenEventListener
    /// <summary>
    /// Acts only on its own PLACED event, and queues its own removal so later events skip it.
    /// </summary>
    public void HandleEvent(Sc011TokeEventData eventData)
    {
        switch (eventData.EventType)
        {
            case Sc011TokeEventType.PLACED:
                if (this == eventData.Token)
                {
                    this.transform.position = CorrectPosition;
                    this.Placed = true;
                    eventData.Token.RemoveListener(this);
                }
                break;
        }
    }

    public void AddListener(Sc011ITokenEventListener listener)
    {
        lock (eventListeners)
        {
            eventListeners.Add(listener);
        }
    }

    public bool RemoveListener(Sc011ITokenEventListener listener)
    {
        bool result = false;
        lock (eventListeners)
        {
            lock (eventListenersToRemove)
            {
                // Only a listener that is currently registered is queued; the result tells whether
                // one was.
                if (eventListeners.Contains(listener))
                {
                    result = true;
                    eventListenersToRemove.Add(listener);
                }
            }
        }
        return result;
    }
    #endregion

    #region MonoBehaviour

    void Awake()
    {
    }

    void Start()
    {
        
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Queued removals are applied before the loop, so the set is not changed while it is
    /// enumerated. A listener removed while handling this event is still notified now and is
    /// dropped on the next raise.
    /// </summary>
    private void RaiseEvent(Sc011TokeEventData theEvent)
    {
        lock (eventListeners)
        {
            lock (eventListenersToRemove)
            {
                foreach (Sc011ITokenEventListener listener in eventListenersToRemove)
                {
                    eventListeners.Remove(listener);
                }
            }

            foreach (Sc011ITokenEventListener listener in eventListeners)
            {
                listener.HandleEvent(theEvent);
            }
        }
    }

    #endregion
}
