/// <summary>
/// At Time seconds, the face part named Part shows the sprite named SpriteName.
/// </summary>
public class FaceExpressionFrame {
  public readonly float Time;
  public readonly string Part;
  public readonly string SpriteName;

  public FaceExpressionFrame(float time, string part, string sprite) {
    Time = time;
    Part = part;
    SpriteName = sprite;
  }
}
