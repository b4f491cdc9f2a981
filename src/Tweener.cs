using UnityEngine;

/// <summary>
/// Plays a tween over frames and reports each state change through onStateChange.
/// </summary>
public abstract class Tweener : MonoBehaviour {

    public enum TweenerState { Stopped, Playing, Ended }

    public delegate void StateChangeHandler(Tweener tweener, TweenerState previousState);

    public event StateChangeHandler onStateChange;

    public TweenerState State { get; private set; }

    /// <summary>
    /// Seconds since the start of the tween.
    /// </summary>
    public float Elapsed { get; private set; }

    /// <summary>
    /// Plays from that many seconds into the tween.
    /// </summary>
    public void Play(float fromSeconds)
    {
        this.Elapsed = fromSeconds;
        this.Apply(this.Elapsed);
        this.SetState(TweenerState.Playing);
    }

    /// <summary>
    /// Stops where it is; this is reported as Stopped, never as Ended.
    /// </summary>
    public void Stop()
    {
        this.SetState(TweenerState.Stopped);
    }

    /// <summary>
    /// Shows the tween at that many seconds; returns true once the tween is over.
    /// </summary>
    protected abstract bool Apply(float seconds);

    void Update()
    {
        if(TweenerState.Playing == this.State)
        {
            this.Elapsed += Time.deltaTime;
            if(this.Apply(this.Elapsed))
            {
                this.SetState(TweenerState.Ended);
            }
        }
    }

    private void SetState(TweenerState state)
    {
        TweenerState previousState = this.State;
        if(previousState != state)
        {
            this.State = state;
            if(null != this.onStateChange)
            {
                this.onStateChange(this, previousState);
            }
        }
    }
}
