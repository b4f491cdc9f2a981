/*
 * Builds the Sc011 scene's cutscenes on request. Awake maps each key to a builder, and
 * BuildCutscene looks up the key and builds a new Cutscene, or returns null for an unknown key.
 * The one cutscene opens the chat for Jeremy, then runs the main character's CHAT1 line.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sc011CutScenes : CutsceneBehaviour
{
    public const string CUTSCENE001 = "csc_011_001";


    private delegate Cutscene BuildScene(object data = null);
    private Dictionary<object, BuildScene> cutscenesBuilders;

    #region CutsceneBehaviour
    protected override Cutscene BuildCutscene(string key, object data = null)
    {
        // Needs Awake to have run, because the dictionary is created there.
        return cutscenesBuilders.ContainsKey(key) ? cutscenesBuilders[key](data) : null;
    }

    #endregion

    Sc011MainCharacterBehaviour MainCharacter
    {
        // Reads the current scene config on each access; any config that is not an
        // Sc011SceneConfig makes the cast throw.
        get { return ((Sc011SceneConfig)MainSceneHandler.Instance.SceneConfig).MainCharacter; }
    }

    #region MonoBehaviour

    void Awake()
    {
        this.cutscenesBuilders = new Dictionary<object, BuildScene>()
        {
            {CUTSCENE001, GetCutscene001},
        };
    }

    #endregion

    Cutscene GetCutscene001(object data = null)
    {
        ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
        return new Cutscene(
            CUTSCENE001,
            new List<ActionParametered>()
            {
                new ActionParametered(chat, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy)),
                new ActionParametered(MainCharacter, MainCharacter, Sc011MainCharacterBehaviour.ACTIONS_KEY.CHAT1)
            });
    }
}
