using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays a timeline of face frames: each part is a child found by name whose SpriteRenderer gets
/// the sprite of that name from Sprites.
/// </summary>
public class FaceExpression : MonoBehaviour {
  public Sprite[] Sprites;

  public bool IsPlaying { get { return next < frames.Count; } }

  private List<FaceExpressionFrame> frames = new List<FaceExpressionFrame>();
  private int next;
  private float elapsed;

  /// <summary>
  /// Starts the timeline over; frames at time 0 show at once.
  /// </summary>
  public void Play(FaceExpressionFrame[] timeline) {
    // OrderBy is stable: frames with equal times keep their given order.
    frames = timeline.OrderBy(frame => frame.Time).ToList();
    next = 0;
    elapsed = 0;
    ShowDueFrames();
  }

  void Update() {
    if (IsPlaying) {
      elapsed += Time.deltaTime;
      ShowDueFrames();
    }
  }

  private void ShowDueFrames() {
    while (IsPlaying && frames[next].Time <= elapsed) {
      Show(frames[next]);
      next++;
    }
  }

  private void Show(FaceExpressionFrame frame) {
    Transform part = transform.Find(frame.Part);
    SpriteRenderer target = null == part ? null : part.GetComponent<SpriteRenderer>();
    if (null == target) {
      Debug.LogWarningFormat("Face part not found: {0}", frame.Part);
      return;
    }
    foreach (Sprite sprite in Sprites ?? new Sprite[0]) {
      if (null != sprite && frame.SpriteName == sprite.name) {
        target.sprite = sprite;
        return;
      }
    }
    Debug.LogWarningFormat("Face sprite not found: {0}", frame.SpriteName);
  }
}
