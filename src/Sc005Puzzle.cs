/*
 * Sliding-token lock. Awake limits vertical tokens to Y movement and horizontal tokens to X
 * movement. Each physics step checks whether the Lock collider's bounds overlap the Target's
 * bounds and plays cutscene 001 the first time they do.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sc005Puzzle : MonoBehaviour
{
    #region Inspector Properties
    public Collider2D Lock;
    public Collider2D Target;
    public List<Sc005TokenBehaviour> VerticalTokens;
    public List<Sc005TokenBehaviour> HorizontalTokens;
    #endregion

    #region Private properties
    private bool Scored = false;
    #endregion

    private void Awake()
    {
        foreach (var token in VerticalTokens)
        {
            token.Xfreedom = false;
            token.Yfreedom = true;
            token.Zfreedom = false;
        }
        foreach (var token in HorizontalTokens)
        {
            token.Xfreedom = true;
            token.Yfreedom = false;
            token.Zfreedom = false;
        }
    }

    private void FixedUpdate()
    {
        if (!Scored)
        {
            if (Lock.bounds.Intersects(Target.bounds))
            {
                // Set before playing, so later physics steps while the lock still overlaps do not
                // start the cutscene again.
                Scored = true;
                MainSceneHandler.Instance.PlayCutscene(Sc005CutScenes.CUTSCENE001);
            }
        }
    }
}
