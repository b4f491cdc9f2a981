/*
 * Builds the single cutscene of the lock puzzle, which Sc005Puzzle plays when the lock reaches its
 * target. The cutscene passes INVENTORY_ITEM_9 to the scene config, then hands the scene handler
 * the config's NextScene name as data.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sc005CutScenes : CutsceneBehaviour
{
    #region Constants
    public const string CUTSCENE001 = "csc_005_001";
    #endregion

    private delegate Cutscene BuildScene();

    private Dictionary<object, BuildScene> cutscenesBuilders;

    /// <summary>
    /// Returns null for an unknown key; data is ignored.
    /// </summary>
    protected override Cutscene BuildCutscene(string key, object data = null)
    {
        return cutscenesBuilders.ContainsKey(key) ?
            cutscenesBuilders[key]() : null;
    }

    private void Awake()
    {
        cutscenesBuilders = new Dictionary<object, BuildScene>()
        {
            {CUTSCENE001, GetCutscene001}
        };
    }


    private Cutscene GetCutscene001()
    {
        return new Cutscene(CUTSCENE001, new[]
     {
            new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)BabelConsts.ACHIEVEMENTS.INVENTORY_ITEM_9),
            new ActionParametered(MainSceneHandler.Instance, MainSceneHandler.Instance, MainSceneHandler.Instance.SceneConfig.NextScene)
        });
    }
}
