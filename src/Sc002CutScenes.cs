/*
 * Builds the teleport cutscene for the second scene: the scene's mover goes to the platform's
 * position, then the platform is told to show its panel. BuildCutscene looks the key up in a table
 * that Awake fills, and returns null for keys it does not know.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sc002CutScenes : CutsceneBehaviour
{
    public const string CUTSCENE_002_001 = "csc_002_001";

    private delegate Cutscene BuildScene();

    private Dictionary<object, BuildScene> cutscenesBuilders;

    protected override Cutscene BuildCutscene(string key, object data = null)
    {
        Cutscene cutScene = null;
        // Returns null when the key has no builder.
        if (cutscenesBuilders.ContainsKey(key))
        {
            cutScene = cutscenesBuilders[key]();
        }

        return cutScene;
    }

    /// <summary>
    /// The cast throws if the active scene config is not an Sc002SceneConfig.
    /// </summary>
    private Sc002PlatformBehaviour Platform { get { return ((Sc002SceneConfig)(MainSceneHandler.Instance.SceneConfig)).Platform; } }

    private void Awake()
    {
        // BuildCutscene relies on this table, so it must not be called before Awake has run.
        cutscenesBuilders = new Dictionary<object, BuildScene>()
        {
            {CUTSCENE_002_001, GetCutscene002_001},
        };
    }

    private Cutscene GetCutscene002_001()
    {
        // The trailing true is passed on to Cutscene unchanged. The two actions are listed in
        // order, moving first and showing the panel second.
        return new Cutscene(CUTSCENE_002_001, new ActionParametered[]
        {
            new ActionParametered(Platform, MainSceneHandler.Instance.SceneConfig.Mover, Platform.transform.position),
            new ActionParametered(
                Platform,
                Platform,
                Sc001PlatformBehaviour.PlatformAction.SHOW
                )
        }, true);
    }
}
