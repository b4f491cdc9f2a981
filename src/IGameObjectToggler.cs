/// <summary>
/// Shows or hides an object, as GameObjectToggler does for its target.
/// </summary>
public interface IGameObjectToggler
{
    void Show();
    void Hide();
}
