/// <summary>
/// A scene event: a string key with an optional payload and sender, passed to each handler's
/// HandleEvent.
/// </summary>
public class SceneEvent
{
  public SceneEvent(string key, object eventData = null, object sender = null)
  {
    Key = key;
    EventData = eventData;
    Sender = sender;
  }

  public string Key { get; private set; }

  public object EventData;

  public object Sender;
}
