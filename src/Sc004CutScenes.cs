/*
 * Builds this scene's scripted sequences on demand. Awake fills a table that maps each cutscene
 * key to a private builder, and BuildCutscene looks a key up and calls its builder, so each
 * request gets a fresh Cutscene. A Cutscene is an ordered list of ActionParametered steps whose
 * targets are the scene objects held by Sc004SceneConfig, read through the properties below when
 * the cutscene is built. Cutscenes 001 to 005 pass an object to the scene's Mover and then run
 * that object's own DoIt. Cutscenes 006 and 007 are chat dialogues driven by the character
 * behaviours.
 */
using static BabelConsts;
using System.Collections.Generic;
using UnityEngine;

public class Sc004CutScenes : CutsceneBehaviour
{
    public const string CUTSCENE001 = "csc_004_001";
    public const string CUTSCENE002 = "csc_004_002";
    public const string CUTSCENE003 = "csc_004_003";
    public const string CUTSCENE004 = "csc_004_004";
    public const string CUTSCENE005 = "csc_004_005";
    public const string CUTSCENE006 = "csc_004_006";
    public const string CUTSCENE007 = "csc_004_007";

    /// <summary>
    /// Takes no arguments; each builder returns a new Cutscene built from the current scene
    /// objects.
    /// </summary>
    private delegate Cutscene BuildScene();

    /// <summary>
    /// Declared with object keys but filled only with the string constants. The default comparer
    /// matches strings by value, so any string equal to a constant finds its builder. It is null
    /// until Awake runs.
    /// </summary>
    private Dictionary<object, BuildScene> cutscenesBuilders;

    /// <summary>
    /// Returns null for a key missing from the table. No builder here reads the data argument.
    /// </summary>
    protected override Cutscene BuildCutscene(string key, object data = null)
    {
        return cutscenesBuilders.ContainsKey(key) ?
            cutscenesBuilders[key]() : null;
    }

    /// <summary>
    /// Each accessor below casts the active scene config to Sc004SceneConfig on every read. They
    /// work only while that config type is loaded; any other config type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    private Sc004MainCharacterBehaviour MainCharacter
    {
        get
        {
            return ((Sc004SceneConfig)MainSceneHandler.Instance.SceneConfig).MainCharacter;
        }
    }

    private Sc004FlorenceBehaviour Florence
    {
        get
        {
            return ((Sc004SceneConfig)MainSceneHandler.Instance.SceneConfig).Florence;
        }
    }

    private Sc004Drawer01Behaviour Drawer01
    {
        get
        {
            return ((Sc004SceneConfig)MainSceneHandler.Instance.SceneConfig).Drawer01;
        }
    }

    private Sc004Drawer02Behaviour Drawer02
    {
        get
        {
            return ((Sc004SceneConfig)MainSceneHandler.Instance.SceneConfig).Drawer02;
        }
    }

    private Sc004DrawerBackBehaviour DrawerBack
    {
        get
        {
            return ((Sc004SceneConfig)MainSceneHandler.Instance.SceneConfig).DrawerBack;
        }
    }

    private Sc004TrashBehaviour TrashCan
    {
        get
        {
            return ((Sc004SceneConfig)MainSceneHandler.Instance.SceneConfig).TrashCan;
        }
    }

    private Sc004DoorLeftBehaviour DoorLeft
    {
        get
        {
            return ((Sc004SceneConfig)MainSceneHandler.Instance.SceneConfig).DoorLeft;
        }
    }

    private void Awake()
    {
        // Must run before any BuildCutscene call, because that method reads this table directly.
        cutscenesBuilders = new Dictionary<object, BuildScene>()
        {
            {CUTSCENE001, GetCutscene001},
            {CUTSCENE002, GetCutscene002},
            {CUTSCENE003, GetCutscene003},
            {CUTSCENE004, GetCutscene004},
            {CUTSCENE005, GetCutscene005},
            {CUTSCENE006, GetCutscene006},
            {CUTSCENE007, GetCutscene007}
        };

    }

    /// <summary>
    /// Two steps: the drawer is handed to the scene's Mover as its data, then the drawer's own DoIt
    /// runs, which hides it and stores its item. Cutscenes 002 to 005 follow the same shape for
    /// their objects.
    /// </summary>
    private Cutscene GetCutscene001()
    {
        return new Cutscene(CUTSCENE001, new[]
       {
            new ActionParametered(this.Drawer01, MainSceneHandler.Instance.SceneConfig.Mover, this.Drawer01),
            new ActionParametered(this.Drawer01, this.Drawer01)
        });
    }

    private Cutscene GetCutscene002()
    {
        return new Cutscene(CUTSCENE002, new[]
       {
            new ActionParametered(this.Drawer02, MainSceneHandler.Instance.SceneConfig.Mover, this.Drawer02),
            new ActionParametered(this.Drawer02, this.Drawer02)
       });
    }
    private Cutscene GetCutscene003()
    {
        return new Cutscene(CUTSCENE003, new[]
        {
            new ActionParametered(this.DrawerBack, MainSceneHandler.Instance.SceneConfig.Mover, this.DrawerBack),

            new ActionParametered(this.DrawerBack, this.DrawerBack)
        });
    }

    private Cutscene GetCutscene004()
    {
        return new Cutscene(CUTSCENE004, new[]
        {
            new ActionParametered(this.TrashCan, MainSceneHandler.Instance.SceneConfig.Mover, this.TrashCan),

            new ActionParametered(this.TrashCan, this.TrashCan)
        });
    }

    /// <summary>
    /// Same two-step shape, built with a List; the door's DoIt then shows the end screen.
    /// </summary>
    private Cutscene GetCutscene005()
    {
        List<ActionParametered> actions = new List<ActionParametered>();
        actions.Add(new ActionParametered(DoorLeft, MainSceneHandler.Instance.SceneConfig.Mover, DoorLeft));
        actions.Add(new ActionParametered(DoorLeft, DoorLeft));

        return new Cutscene(CUTSCENE005, actions);
    }

    /// <summary>
    /// Incoming-call dialogue. The frame opens with Jeremy and Florence, then Florence and the main
    /// character alternate: Florence CHAT1, main character CHAT2, Florence CHAT2, and so on up to
    /// Florence CHAT5. Each speaker's DoIt keeps its finish callback until a chat event arrives, so
    /// the order of the Add calls is the order of the lines.
    /// </summary>
    private Cutscene GetCutscene006()
    {
        var chat = MainSceneHandler.Instance.Chat;
        List<ActionParametered> actions = new List<ActionParametered>();
        actions.Add(new ActionParametered(chat, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Florence, false, false, true)));
        actions.Add(new ActionParametered(Florence, Florence, Sc004FlorenceBehaviour.ACTIONN_KEY.CHAT1));
        actions.Add(new ActionParametered(MainCharacter, MainCharacter, Sc004MainCharacterBehaviour.ACTIONN_KEY.CHAT2));
        actions.Add(new ActionParametered(Florence, Florence, Sc004FlorenceBehaviour.ACTIONN_KEY.CHAT2));
        actions.Add(new ActionParametered(MainCharacter, MainCharacter, Sc004MainCharacterBehaviour.ACTIONN_KEY.CHAT3));
        actions.Add(new ActionParametered(Florence, Florence, Sc004FlorenceBehaviour.ACTIONN_KEY.CHAT3));
        actions.Add(new ActionParametered(MainCharacter, MainCharacter, Sc004MainCharacterBehaviour.ACTIONN_KEY.CHAT4));
        actions.Add(new ActionParametered(Florence, Florence, Sc004FlorenceBehaviour.ACTIONN_KEY.CHAT4));
        actions.Add(new ActionParametered(MainCharacter, MainCharacter, Sc004MainCharacterBehaviour.ACTIONN_KEY.CHAT5));
        actions.Add(new ActionParametered(Florence, Florence, Sc004FlorenceBehaviour.ACTIONN_KEY.CHAT5));
        // Reopens the frame with only Jeremy before the main character's closing line, CHAT6.
        actions.Add(new ActionParametered(chat, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, null, false, false, true)));
        actions.Add(new ActionParametered(MainCharacter, MainCharacter, Sc004MainCharacterBehaviour.ACTIONN_KEY.CHAT6));
        actions.Add(new ActionParametered(chat, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE));
        // Last step passes CALL_FIRST_IS_DONE to the scene config. Sc004SceneConfig.Start raises
        // the incoming call only while that achievement is not done.
        actions.Add(new ActionParametered(
            MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)BabelConsts.ACHIEVEMENTS.CALL_FIRST_IS_DONE));

        return new Cutscene(CUTSCENE006, actions);
    }

    /// <summary>
    /// Played by Sc004DrawerBackBehaviour once both drawers are done: the main character alone says
    /// CHAT7, then the frame hides.
    /// </summary>
    private Cutscene GetCutscene007()
    {
        var chat = MainSceneHandler.Instance.Chat;
        List<ActionParametered> actions = new List<ActionParametered>();
        actions.Add(new ActionParametered(chat, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, null, false, false, true)));
        actions.Add(new ActionParametered(MainCharacter, MainCharacter, Sc004MainCharacterBehaviour.ACTIONN_KEY.CHAT7));
        actions.Add(new ActionParametered(chat, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE));

        return new Cutscene(CUTSCENE007, actions);
    }

}
