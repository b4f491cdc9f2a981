using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reputation bar: Fill's fillAmount shows Progress. Progress itself is not clamped, so callers
/// can see it drop below zero.
/// </summary>
public class ChatReputationBehaviour : MonoBehaviour, IActionParametered
{
    public const string ANIM_SHOW = "show";

    public Image Fill;

    private enum ACTIONN_KEY
    {
        SHOW_ANIMATOR,
    };

    private float progress = 1.0f;

    /// <summary>
    /// Starts full, as a new Image's fillAmount does.
    /// </summary>
    public float Progress
    {
        get { return progress; }
    }

    public void SetProgress(float progress)
    {
        this.progress = progress;
        if (null != Fill)
            Fill.fillAmount = Mathf.Clamp01(progress);
    }

    /// <summary>
    /// An action that sets the progress and finishes.
    /// </summary>
    public ActionParametered SetProgressAction(float progress)
    {
        return new ActionParametered(this, this, progress);
    }

    /// <summary>
    /// An action that shows the bar, plays its show animation when it has an Animator, and
    /// finishes without waiting for the animation.
    /// </summary>
    public ActionParametered ShowAnimatorAction()
    {
        return new ActionParametered(this, this, ACTIONN_KEY.SHOW_ANIMATOR);
    }

    public void UpdateShown(bool shown)
    {
        gameObject.SetActive(shown);
    }

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        if (data is float)
        {
            SetProgress((float)data);
        }
        else if (data is ACTIONN_KEY)
        {
            UpdateShown(true);
            var animator = GetComponent<Animator>();
            if (null != animator)
                animator.Play(ANIM_SHOW, 0, 0.0f);
        }

        if (null != onFinish)
            onFinish(null, false);
    }

    public void StopAction()
    {
    }
}
