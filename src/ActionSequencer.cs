using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs queued actions one at a time. Each started action gets its own callback; only its first
/// call, made while that action is still the current one, counts. The next action then starts on
/// the following frame, so whatever the finished step raised is dispatched before the next step
/// registers for events. An action that never calls back holds the queue until Stop.
/// </summary>
public class ActionSequencer : MonoBehaviour
{
    private List<ActionParametered>             queue           = new List<ActionParametered>();
    private ActionParametered                   current;
    // Tells a callback whether its action is still the current one.
    private int                                 currentRun;
    private bool                                startNextPending;

    /// <summary>
    /// With abortPrevious, Stop(true) runs first. When nothing is running or about to start, the
    /// first queued action starts at once, inside this call.
    /// </summary>
    public void Enqueue(IEnumerable<ActionParametered> actions, bool abortPrevious)
    {
        if(abortPrevious)
        {
            Stop(true);
        }

        if(null != actions)
        {
            queue.AddRange(actions);
        }

        if(null == current && !startNextPending)
        {
            StartNext();
        }
    }

    /// <summary>
    /// The current action is forgotten before its StopAction runs, so a callback it calls from
    /// there is ignored. Without clear, the rest of the queue goes on next frame.
    /// </summary>
    public void Stop(bool clear)
    {
        ActionParametered       stopped         = current;

        current                                 = null;
        ++currentRun;

        if(clear)
        {
            queue.Clear();
        }
        startNextPending                        = 0 < queue.Count;

        if(null != stopped)
        {
            stopped.StopAction();
        }
    }

    private void StartNext()
    {
        startNextPending                        = false;

        if(0 < queue.Count)
        {
            current                             = queue[0];
            queue.RemoveAt(0);

            int                 run             = ++currentRun;
            current.DoIt((next, abortPrevious) => OnActionFinished(run, next, abortPrevious));
        }
    }

    private void OnActionFinished(int run, IEnumerable<ActionParametered> next, bool abortPrevious)
    {
        if(run != currentRun || null == current)
        {
            return;
        }

        current                                 = null;

        // As Enqueue(next, abortPrevious) would, but the start still waits for the next frame.
        if(null != next)
        {
            if(abortPrevious)
            {
                queue.Clear();
            }
            queue.AddRange(next);
        }

        startNextPending                        = true;
    }

    private void Update()
    {
        if(startNextPending && null == current)
        {
            StartNext();
        }
    }
}
