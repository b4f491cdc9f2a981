/// <summary>
/// Receives every event raised through MainSceneHandler while registered.
/// </summary>
public interface ISceneEventHandler
{
    void HandleEvent(SceneEvent theEvent);
}
