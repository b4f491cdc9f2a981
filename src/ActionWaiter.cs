/*
 * A sequencer step that only waits. DoIt starts a WaitForSeconds coroutine on Owner that calls
 * onFinish with no follow-up actions once Seconds of scaled game time pass, and StopAction cancels
 * that coroutine without calling back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finishes Seconds after it starts; the wait is a coroutine on Owner, which must be active.
/// </summary>
public class ActionWaiter : ActionParametered
{
    public MonoBehaviour                Owner       { get; private set; }
    public float                        Seconds     { get; private set; }

    private Coroutine                   waiting;

    public ActionWaiter(MonoBehaviour owner, float seconds)
        : base(owner, null, null)
    {
        Owner                           = owner;
        Seconds                         = seconds;
    }

    public override void DoIt(Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        // Starting again cancels a wait still running, so one waiter never has two pending
        // callbacks.
        StopAction();
        waiting                         = Owner.StartCoroutine(Wait(onFinish));
    }

    public override void StopAction()
    {
        if(null != waiting)
        {
            // A destroyed Owner compares equal to null in Unity; its coroutines are already gone,
            // so only the handle is dropped.
            if(null != Owner)
            {
                Owner.StopCoroutine(waiting);
            }
            waiting                     = null;
        }
    }

    private IEnumerator Wait(Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        yield return new WaitForSeconds(Seconds);

        waiting                         = null;
        if(null != onFinish)
        {
            onFinish(null, false);
        }
    }
}
