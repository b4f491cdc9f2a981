/*
 * Moves the object along TravellerPoints as a cutscene step. DoIt snaps it to the first point;
 * then each point's delay is waited out and a tween carries the object to the next target. The
 * tweener's Ended state triggers the next wait, and once the last point's delay passes, the stored
 * callback is called. With points A (delay 1) and B (delay 2): snap to A, wait 1, tween to B, wait
 * 2, finish.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Sc013Traveller : MonoBehaviour, IActionParametered {

    public List<Sc013TravellerPoint> TravellerPoints;
    public TweenerByDurationMove Mover;
    /// <summary>
    /// Made once in Awake from the list, so the list must not change afterwards. Held as
    /// IEnumerator, the boxed enumerator keeps its position across calls and can be Reset.
    /// </summary>
    private IEnumerator m_pointEnumerator;

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        m_onFinish = onFinish;
        m_pointEnumerator.Reset();
        if(m_pointEnumerator.MoveNext())
        {
            this.transform.position = this.CurrentPoint.Target.position;
        }
        this.GoToNext();
	}

    /// <summary>
    /// Stops the wait and the tween, skips to the end of the route and reports finished at once;
    /// the object is not moved to the last point.
    /// </summary>
    public void StopAction()
    {
        StopAllCoroutines();
        this.Mover.Stop();
        while(m_pointEnumerator.MoveNext())
        {
        }
        this.DoOnFinish();
    }

    private Sc013TravellerPoint CurrentPoint { get { return (Sc013TravellerPoint)m_pointEnumerator.Current; } }

    private Action<IEnumerable<ActionParametered>, bool> m_onFinish;

    void Awake()
    {
        this.m_pointEnumerator = this.TravellerPoints.GetEnumerator();
        this.Mover.onStateChange += this.OnTweenerStateChange;
    }

    private void GoToNext()
    {
        StartCoroutine(this.DoGoToNext());
    }

    private IEnumerator DoGoToNext()
    {
        yield return new WaitForSeconds(this.CurrentPoint.DelayOnTarget);
        if(this.m_pointEnumerator.MoveNext())
        {
            this.Mover.From = this.transform.position;
            this.Mover.To = this.CurrentPoint.Target.position;
            this.Mover.Stop();
            this.Mover.Play(0f);
        }else
        {
            this.DoOnFinish();
        }
    }

    private void DoOnFinish()
    {
        if(null != this.m_onFinish)
        {
            this.m_onFinish(null, false);
        }
    }

    private void OnTweenerStateChange(Tweener tweener, Tweener.TweenerState previousState)
    {
        if(this.Mover == tweener && Tweener.TweenerState.Ended == tweener.State)
        {
            this.GoToNext();
        }
    }
}
