/*
 * Moves the object sideways from the arrow keys. Pressing a direction sets the sign and flips the
 * x scale, and releasing either arrow stops it at once. Speed ramps by acceleration each frame,
 * clamped to MAX_SPEED.
 */
using UnityEngine;

public class MoveAnimation : MonoBehaviour {
  static float MAX_SPEED = 3;
  public float speed;
  public float acceleration = 5;
  public Animator Animator;

  float speedMultiplier;

	void Update () {
    Vector3 locScale = transform.localScale;
    Vector3 locPos = transform.localPosition;

    if (Input.GetKeyDown(KeyCode.RightArrow)) {
      speedMultiplier = 1;
      locScale.x = 1;
    } else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
      speedMultiplier = -1;
      locScale.x = -1;
    } else if (Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.LeftArrow)) {
      speedMultiplier = 0;
      speed = 0;
    }
    speed += acceleration * Time.deltaTime * speedMultiplier;
    float abs = Mathf.Abs(speed);
    if (MAX_SPEED < abs) {
      speed = MAX_SPEED * Mathf.Sign(speed);
    }
    locPos.x += speed * Time.deltaTime;

    transform.localPosition = locPos;
    transform.localScale = locScale;
    Animator.SetFloat("speed", speed);
    // Below 0.1 the animator plays at rate 1. At full speed 3 it plays at (3+1)*5/3/3 ≈ 2.22.
    Animator.speed = 0.1 > abs ?  1 : ((Mathf.Abs(speed) + 1) * 5/3)/MAX_SPEED ;
	}
}
