/*
 * Starts a talking animation and its sound together by handing a shared static timeline of eye and
 * mouth frames to the face expression and playing the audio source.
 */
using UnityEngine;

public class Montoya : MonoBehaviour {
  public FaceExpression Expression;
  public AudioSource Audio;

  /// <summary>
  /// Entries are grouped by face part rather than merged by number. The mouth alternates between
  /// "talking" and "mouth".
  /// </summary>
  static FaceExpressionFrame[] talkTimeline = new FaceExpressionFrame[]{
    new FaceExpressionFrame(0f, "eyes", "eyes001"),
    new FaceExpressionFrame(4.7f, "eyes", "eyes002"),

    new FaceExpressionFrame(0.3f, "mouth", "talking"),
    new FaceExpressionFrame(0.7f, "mouth", "mouth"),
    new FaceExpressionFrame(2f, "mouth", "talking"),
    new FaceExpressionFrame(3.8f, "mouth", "mouth"),
    new FaceExpressionFrame(5f, "mouth", "talking"),
    new FaceExpressionFrame(6.1f, "mouth", "mouth"),
    new FaceExpressionFrame(7.6f, "mouth", "talking"),
    new FaceExpressionFrame(9, "mouth", "mouth"),
  };

  public void Talk() {
    Expression.Play(talkTimeline);
    Audio.Play();
  }
}
