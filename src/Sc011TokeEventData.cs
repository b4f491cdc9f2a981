/// <summary>
/// An event passed to token listeners that names what happened and which token it happened to; only
/// the constructor sets these values.
/// </summary>
public class Sc011TokeEventData
{
    #region Records

    public Sc011TokenBehaviour Token { get; private set; }
    public Sc011TokeEventType EventType { get; private set; }
    #endregion

    public Sc011TokeEventData(Sc011TokeEventType eventType, Sc011TokenBehaviour token)
    {
        this.EventType = eventType;
        this.Token = token;
    }

}
