/*
 * Sets up the scanner view in Awake. It adds a TransformFollower to the scanner camera with the
 * main camera as its FollowTo target and Root as FollowOnlyOnEnable. It also adds a
 * GameObjectToggler on this object with Root as ToggleTo.
 */
using UnityEngine;

public class ScannerBehaviour : MonoBehaviour
{
    public GameObject   Root;
    public Camera       ScannerCamera;

    private void Awake()
    {
        TransformFollower       follower    = ScannerCamera.gameObject.AddComponent<TransformFollower>();
        follower.FollowTo                   = CameraMain.transform;
        follower.FollowOnlyOnEnable         = Root;

        GameObjectToggler       toggler     = gameObject.AddComponent<GameObjectToggler>();
        toggler.ToggleTo                    = Root;
    }

    /// <summary>
    /// Camera.main finds only an enabled camera tagged MainCamera. The fallback scans the cameras
    /// FindObjectsOfType returns for the tag and gives null when none has it.
    /// </summary>
    private Camera CameraMain
    {
        get
        {
            Camera  result  = Camera.main;
            if(null == result)
            {
                foreach(Camera candidate in FindObjectsOfType<Camera>())
                {
                    if("MainCamera".Equals(candidate.tag))
                    {
                        result  = candidate;
                        break;
                    }
                }
            }
            return result;
        }
    }
}
