/*
 * Makes the camera follow a reference transform horizontally each frame, keeping its own height
 * and depth. When an enabled 2D box collider is set, it then shifts the camera so the visible
 * screen edges stay inside the box's x-range.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class BabelCameraAdjusterX : MonoBehaviour {
  public Camera CameraReference { get; private set; }
  public Transform Reference;
  public BoxCollider2D Limits;
  
	void Start () {
    CameraReference = GetComponent<Camera>();
	}
	void Update () {
    if (null != Reference) {
      Vector3 position = new Vector3(Reference.position.x, transform.position.y, transform.position.z);
      transform.position = position;
      if (null != Limits && Limits.enabled) {
        Vector3 bottomLeftCorner = Vector3.zero;
        Vector3 topRightCorner = new Vector3(CameraReference.pixelWidth, CameraReference.pixelHeight);
        Vector3 boundsMax = Limits.bounds.max;
        Vector3 boundsMin = Limits.bounds.min;
        bottomLeftCorner = CameraReference.ScreenToWorldPoint(bottomLeftCorner);
        topRightCorner = CameraReference.ScreenToWorldPoint(topRightCorner);

        // lx and rx are negative when the left or right screen edge lies outside the box. If the
        // view is wider than the box, only the right edge is corrected, because it is checked
        // first.
        float lx = bottomLeftCorner.x - boundsMin.x;
        float rx = boundsMax.x - topRightCorner.x;
        if (0 > rx) {
          position.x += rx;
        } else if (0 > lx) {
          position.x -= lx;
        }
        transform.position = position;
      }
    }
	}
}
