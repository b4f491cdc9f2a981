using UnityEngine;

/// <summary>
/// Copies FollowTo's position each frame, only while FollowOnlyOnEnable (when set) is active.
/// </summary>
public class TransformFollower : MonoBehaviour
{
    public Transform    FollowTo;
    public GameObject   FollowOnlyOnEnable;

    // Late, so the followed object has already moved this frame.
    private void LateUpdate()
    {
        if(null != FollowTo && (null == FollowOnlyOnEnable || FollowOnlyOnEnable.activeInHierarchy))
        {
            transform.position  = FollowTo.position;
        }
    }
}
