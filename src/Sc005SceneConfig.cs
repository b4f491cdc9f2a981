/// <summary>
/// Scene config for the puzzle scene, adding nothing to SceneConfig.
/// </summary>
public class Sc005SceneConfig : SceneConfig
{
}
