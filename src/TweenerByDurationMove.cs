using UnityEngine;

/// <summary>
/// Moves its transform from From to To over Duration seconds.
/// </summary>
public class TweenerByDurationMove : Tweener {

    public Vector3 From;
    public Vector3 To;
    public float Duration = 1f;

    protected override bool Apply(float seconds)
    {
        float progress = 0f < this.Duration ? Mathf.Clamp01(seconds / this.Duration) : 1f;
        this.transform.position = Vector3.Lerp(this.From, this.To, progress);
        return 1f <= progress;
    }
}
