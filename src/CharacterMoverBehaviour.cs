/*
 * An action target that walks its object. DoIt picks the destination and arms the walk, Update
 * moves the object one step each frame, and on arrival the stored onFinish is called once with no
 * follow-up. A second DoIt replaces the target and callback without calling the old callback, and
 * StopAction drops the callback, so that action never finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks its object to a point at Speed units a second and finishes on arrival. The action's data
/// is a Vector3, or a component: its MoverTargetBehaviour's Destination when it has one, else its
/// own position.
/// </summary>
public class CharacterMoverBehaviour : MonoBehaviour, IActionParametered
{
    /// <summary>
    /// A step ending closer than this counts as arrival, and the position snaps exactly onto
    /// Target.
    /// </summary>
    private const float                                 ARRIVAL_DISTANCE    = 0.0001f;

    public float                                        Speed       = 5.0f;

    public bool                                         IsWalking   { get; private set; }
    public Vector3                                      Target      { get; private set; }

    private Action<IEnumerable<ActionParametered>, bool> onFinish;

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        Target                      = GetDestination(data);
        IsWalking                   = true;
        this.onFinish               = onFinish;
    }

    /// <summary>
    /// Stops where it is, without finishing.
    /// </summary>
    public void StopAction()
    {
        IsWalking                   = false;
        onFinish                    = null;
    }

    private Vector3 GetDestination(object data)
    {
        if(data is Vector3)
        {
            return (Vector3)data;
        }

        Component                   target      = data as Component;
        if(null == target)
        {
            Debug.LogWarningFormat("Nowhere to walk to: {0}", data);
            return transform.position;
        }

        MoverTargetBehaviour        moverTarget = target.GetComponent<MoverTargetBehaviour>();
        // A MoverTargetBehaviour without a Destination falls back to the component's own position.
        if(null != moverTarget && null != moverTarget.Destination)
        {
            return moverTarget.Destination.position;
        }
        return target.transform.position;
    }

    private void Update()
    {
        if(IsWalking)
        {
            // MoveTowards never overshoots. At Speed 5 and 1/30 s frames each step is at most
            // about 0.167 units, so a point 0.1 away is reached in a single step.
            Vector3                 next        = Vector3.MoveTowards(transform.position, Target, Speed * Time.deltaTime);
            bool                    arrived     = ARRIVAL_DISTANCE > Vector3.Distance(next, Target);

            transform.position      = arrived ? Target : next;

            if(arrived)
            {
                IsWalking           = false;

                // The callback is taken and cleared before it is called, so a new walk that it
                // starts through DoIt keeps its own callback.
                Action<IEnumerable<ActionParametered>, bool>    localOnFinish   = onFinish;
                onFinish                                                        = null;
                if(null != localOnFinish)
                {
                    localOnFinish(null, false);
                }
            }
        }
    }
}
