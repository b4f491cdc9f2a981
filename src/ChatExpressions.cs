/// <summary>
/// Face expressions; each value's number indexes ChatSpeakerFaceBehaviour.Expressions.
/// </summary>
public enum ChatExpressions
{
    Neutral,
    Happy,
    Sad,
    Angry,
    Surprised
}
