/*
 * Builds the scripted cutscenes of scene 001 on demand. Each string key maps to a method that
 * assembles a fresh Cutscene from an ordered set of ActionParametered steps. Awake fills the
 * key-to-builder dictionary, and the inherited BuildCutscene override looks a key up there and
 * calls its builder. Builders reach the scene's actors through properties that cast the shared
 * MainSceneHandler.Instance.SceneConfig to Sc001SceneConfig, so the scene config must be of that
 * type whenever a cutscene is built. The steps send chat lines, moves, achievements, item
 * additions and removals, and GAME keys to the chat frame, the characters, the scene config and
 * the persistent store.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sc001CutScenes : CutsceneBehaviour
{
    /// <summary>
    /// Keys accepted by BuildCutscene. Other classes pass them to
    /// MainSceneHandler.Instance.PlayCutscene, as Sc001Game001 does with CUTSCENE_001_002 and
    /// Sc001Game002 does with CUTSCENE_001_003.
    /// </summary>
    public const string CUTSCENE_001_001 = "csc_001_001";
    public const string CUTSCENE_001_002 = "csc_001_002";
    public const string CUTSCENE_001_003 = "csc_001_003";
    public const string CUTSCENE_001_004 = "csc_001_004";
    public const string CUTSCENE_001_005 = "csc_001_005";
    public const string CUTSCENE_001_006 = "csc_001_006";
    public const string CUTSCENE_001_007 = "csc_001_007";
    public const string CUTSCENE_001_008 = "csc_001_008";
    public const string CUTSCENE_001_009 = "csc_001_009";
    public const string CUTSCENE_001_010 = "csc_001_010";
    public const string CUTSCENE_001_011 = "csc_001_011";

    /// <summary>
    /// Signature shared by every builder method: it takes no arguments and returns a newly
    /// assembled Cutscene.
    /// </summary>
    private delegate Cutscene BuildScene();
    
    /// <summary>
    /// Maps each CUTSCENE_001_xxx key to its builder. The keys are typed object, but string
    /// overrides Equals and GetHashCode, so a lookup with another string instance of the same text
    /// still finds the entry. The field stays null until Awake runs.
    /// </summary>
    private Dictionary<object, BuildScene> cutscenesBuilders;

    #region implemented abstract members of CutsceneBehaviour
    /// <summary>
    /// Returns a new Cutscene for a known key and null for any other key, so callers must handle
    /// null. A null key makes ContainsKey throw ArgumentNullException. No builder uses the data
    /// argument. Each call assembles a new action list, so actors and values such as
    /// Receptionist.nextProgress are read at the time of the call.
    /// </summary>
    protected override Cutscene BuildCutscene(string key, object data = null)
    {
        return cutscenesBuilders.ContainsKey(key) ? cutscenesBuilders[key]() : null;
    }
    #endregion
    /// <summary>
    /// Each of these properties re-reads MainSceneHandler.Instance.SceneConfig and casts it on
    /// every access. If the scene config is not an Sc001SceneConfig, the cast throws
    /// InvalidCastException as soon as a builder touches an actor.
    /// </summary>
    private Sc001ReceptionistBehaviour Receptionist { get { return ((Sc001SceneConfig)(MainSceneHandler.Instance.SceneConfig)).Receptionist; } }
    private Sc001MainCharacterBehaviour MainCharacter { get { return ((Sc001SceneConfig)(MainSceneHandler.Instance.SceneConfig)).MainCharacter; } }
    private Sc001GuiderBehaviour Guider { get { return ((Sc001SceneConfig)(MainSceneHandler.Instance.SceneConfig)).Guider; } }
    private Sc001BookBehaviour Book { get { return ((Sc001SceneConfig)(MainSceneHandler.Instance.SceneConfig)).Book; } }
    private Sc001PlatformBehaviour Platform { get { return ((Sc001SceneConfig)(MainSceneHandler.Instance.SceneConfig)).Platform; } }
    private Sc001BarrierBehaviour Barrier { get { return ((Sc001SceneConfig)(MainSceneHandler.Instance.SceneConfig)).Barrier; } }
    /// <summary>
    /// BuildCutscene depends on Awake having run, because this is the only place the dictionary is
    /// created.
    /// </summary>
    private void Awake()
    {
        // Adding a cutscene takes a key constant, a builder method and an entry here; a key
        // without an entry makes BuildCutscene return null. A repeated key in this initializer
        // throws ArgumentException, because the initializer adds each entry with Dictionary.Add.
        this.cutscenesBuilders = new Dictionary<object, BuildScene>
        {
            { CUTSCENE_001_001, GetCutscene001_001 },
            { CUTSCENE_001_002, GetCutscene001_002 },
            { CUTSCENE_001_003, GetCutscene001_003 },
            { CUTSCENE_001_004, GetCutscene001_004 },
            { CUTSCENE_001_005, GetCutscene001_005 },
            { CUTSCENE_001_006, GetCutscene001_006 },
            { CUTSCENE_001_007, GetCutscene001_007 },
            { CUTSCENE_001_008, GetCutscene001_008 },
            { CUTSCENE_001_009, GetCutscene001_009 },
            { CUTSCENE_001_010, GetCutscene001_010 },
            { CUTSCENE_001_011, GetCutscene001_011 }
            
        };
    }
    
    
    /// <summary>
    /// Opening conversation. The receptionist is first passed to the scene's Mover, and the frame
    /// then pairs Jeremy with the receptionist with both reputation bars hidden. Next the frame
    /// pairs Jeremy with Onega, with showReputationR set to true. The cutscene ends by handing
    /// GAME1 to the scene config.
    /// </summary>
    private Cutscene GetCutscene001_001()
    {
        ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
        // The right speaker's reputation bar is revealed by ShowAnimatorAction after the first
        // exchange and set by SetProgressAction after the third. Receptionist.nextProgress is read
        // while this list is built, not when that step runs. The waiter with value 1 separates the
        // receptionist part from Onega's. Onega's lines alternate with the main character's up to
        // Guider CHAT6, then run alone from CHAT7 to CHAT26.
        List<ActionParametered> actions = new List<ActionParametered>()
        {
            new ActionParametered(Receptionist, MainSceneHandler.Instance.SceneConfig.Mover, Receptionist),
            new ActionParametered(chat, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Receptionist, showReputationL:false, showReputationR:false, showNext:true)),
            new ActionParametered(Receptionist, Receptionist, Sc001ReceptionistBehaviour.ACTIONN_KEY.CHAT1),
            new ActionParametered(MainCharacter, MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT1),
            MainSceneHandler.Instance.Chat.SpeakerR.Reputation.ShowAnimatorAction(),
            new ActionParametered(Receptionist, Receptionist, Sc001ReceptionistBehaviour.ACTIONN_KEY.CHAT2),
            new ActionParametered(MainCharacter, MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT2),
            new ActionParametered(Receptionist, Receptionist, Sc001ReceptionistBehaviour.ACTIONN_KEY.CHAT3),
            new ActionParametered(MainCharacter, MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT3),
            MainSceneHandler.Instance.Chat.SpeakerR.Reputation.SetProgressAction(Receptionist.nextProgress),
            new ActionWaiter(Receptionist, 1),
            new ActionParametered(chat, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Onega, showReputationL:false, showReputationR:true, showNext:true)),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT1),
            new ActionParametered(MainCharacter, MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT4),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT2),
            new ActionParametered(MainCharacter, MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT5),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT3),
            new ActionParametered(MainCharacter, MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT6),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT4),
            new ActionParametered(MainCharacter, MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT7),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT5),
            new ActionParametered(MainCharacter, MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT8),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT6),

            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT7),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT8),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT9),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT10),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT11),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT12),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT13),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT14),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT15),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT16),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT17),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT18),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT19),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT20),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT21),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT22),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT23),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT24),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT25),
            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT26),

            new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, Sc001SceneConfig.ACTIONN_KEY.GAME1),
        };
        
        return new Cutscene(CUTSCENE_001_001, actions);
    }
    
    /// <summary>
    /// Played by Sc001Game001 after its last question is answered correctly. Onega says CHAT27 and
    /// GAME2 goes to the scene config, with no HIDE step for the chat frame.
    /// </summary>
    private Cutscene GetCutscene001_002()
    { 
        ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
    List<ActionParametered> actions = new List<ActionParametered>()
    {
      new ActionParametered(chat, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Onega, showReputationL:false, showReputationR:false, showNext:true)),
      new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT27),
      new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, Sc001SceneConfig.ACTIONN_KEY.GAME2),
    };
        
    return new Cutscene(CUTSCENE_001_002, actions);
}
    
    /// <summary>
    /// Played by Sc001Game002 on a correct reply. The ints passed to SceneConfig here and in 007,
    /// 009 and 011 are achievement ids, which SceneConfig marks done.
    /// </summary>
    private Cutscene GetCutscene001_003()
    {
        ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
        // The achievement step sits between showing the frame and Onega's CHAT28 line, and the
        // frame is hidden last.
        List<ActionParametered> actions = new List<ActionParametered>()
        {
          new ActionParametered(chat, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Onega, showReputationL:false, showReputationR:false, showNext:true)),
          new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)BabelConsts.ACHIEVEMENTS.SC001_INTRO),
		  new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT28),
          new ActionParametered(chat, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE),
        };
        
        return new Cutscene(CUTSCENE_001_003, actions);
    }

    /// <summary>
    /// Passes the book to the Mover, then runs the book's own action with a null parameter, and
    /// finally hides the chat frame.
    /// </summary>
    private Cutscene GetCutscene001_004()
    {
        ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;

        return new Cutscene(CUTSCENE_001_004, new ActionParametered[] {
                            new ActionParametered(Book, 
                                                    MainSceneHandler.Instance.SceneConfig.Mover, 
                                                    Book),
                            new ActionParametered(Book, Book, null),
                            new ActionParametered(chat, chat, 
                                                ChatFrameBehaviour.ACTIONN_KEY.HIDE) });
    }
    
    /// <summary>
    /// The receptionist speaks CHAT4 with the right reputation bar shown. The frame is then shown
    /// again with Onega and no reputation bar for her lines CHAT29 to CHAT39, and it is hidden at
    /// the end.
    /// </summary>
    private Cutscene GetCutscene001_005()
    {
        ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
        
        return new Cutscene(CUTSCENE_001_005, new ActionParametered[] {
                            new ActionParametered(chat, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Receptionist, showReputationL:false, showReputationR:true, showNext:true)),
                            new ActionParametered(Receptionist, Receptionist, Sc001ReceptionistBehaviour.ACTIONN_KEY.CHAT4),
                            new ActionParametered(chat, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Onega, showReputationL:false, showReputationR:false, showNext:true)),
                            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT29),
                            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT30),
                            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT31),
                            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT32),
                            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT33),
                            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT34),
                            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT35),
                            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT36),
                            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT37),
                            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT38),
                            new ActionParametered(Guider, Guider, Sc001GuiderBehaviour.ACTIONN_KEY.CHAT39),
                            new ActionParametered(chat, chat, 
                                                    ChatFrameBehaviour.ACTIONN_KEY.HIDE) });
	}
    
    /// <summary>
    /// Uses no chat frame: the receptionist is handed to the Mover, and GAME3 goes to the scene
    /// config right after.
    /// </summary>
    private Cutscene GetCutscene001_006()
    {
        
        return new Cutscene(CUTSCENE_001_006, new ActionParametered[] {
                            new ActionParametered(Receptionist, 
                                                    MainSceneHandler.Instance.SceneConfig.Mover, 
                                                    Receptionist),
                             new  ActionParametered(MainSceneHandler.Instance.SceneConfig, 
                                                   MainSceneHandler.Instance.SceneConfig, 
                                                   Sc001SceneConfig.ACTIONN_KEY.GAME3) });
    }
    
    /// <summary>
    /// Records the SC001_GAME3 achievement, hides the chat and adds two items through Persistent
    /// Add steps. It then makes the receptionist disappear, and passes the barrier to the Mover
    /// before making it disappear.
    /// </summary>
    private Cutscene GetCutscene001_007()
    {
        ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
        
        // This is the only builder that passes a third argument, false, to the Cutscene
        // constructor; the others leave it out.
        return new Cutscene(CUTSCENE_001_007, new ActionParametered[] {
                            new ActionParametered(MainSceneHandler.Instance.SceneConfig, 
                                                    MainSceneHandler.Instance.SceneConfig, 
                                                    (int)BabelConsts.ACHIEVEMENTS.SC001_GAME3),
                            new ActionParametered(chat, chat, 
                                                ChatFrameBehaviour.ACTIONN_KEY.HIDE),
                            new ActionParametered(MainSceneHandler.Instance.Persistent,
                                                    MainSceneHandler.Instance.Persistent,
                                                    new PersistentParameters(PersistentParameters.PersistentAction.Add, BabelConsts.ITEM.TELETRANSPORT_CLUE_AND_CLIP)
                                                 ),
                            new ActionParametered(MainSceneHandler.Instance.Persistent,
                                                    MainSceneHandler.Instance.Persistent,
                                                    new PersistentParameters(PersistentParameters.PersistentAction.Add, BabelConsts.ITEM.INFO_CARD)
                                                 ),
                            new ActionParametered(Receptionist, Receptionist,
                                                  Sc001ReceptionistBehaviour.ACTIONN_KEY.DISAPPEAR),
                            new ActionParametered(Barrier, MainSceneHandler.Instance.SceneConfig.Mover, Barrier),
                            new ActionParametered(Barrier, Barrier, Sc001BarrierBehaviour.ACTIONN_KEY.DISAPPEAR)
        }, false);
    }

    /// <summary>
    /// Passes the platform to the Mover and then sends it PlatformAction.SHOW. CUTSCENE_001_009
    /// later sends HIDE to the same platform.
    /// </summary>
    private Cutscene GetCutscene001_008()
    {
        List<ActionParametered> actions = new List<ActionParametered>
        {
            new ActionParametered(Platform, 
                                                    MainSceneHandler.Instance.SceneConfig.Mover, 
                                                    Platform),
            
            new ActionParametered(Platform, Platform, Sc001PlatformBehaviour.PlatformAction.SHOW),
        };
        
        return new Cutscene(CUTSCENE_001_008, actions);
    }
    
    /// <summary>
    /// Records SC001_COMPLETE and removes the TELETRANSPORT_CLUE item. It then waits, hides the
    /// platform, waits again and finally gives MainSceneHandler the scene config's NextScene.
    /// </summary>
    private Cutscene GetCutscene001_009()
    {
        
        // Both waiters take MainSceneHandler.Instance and 1f, whereas CUTSCENE_001_001 uses the
        // receptionist and the int 1. NextScene is read when this array is built.
        return new Cutscene(CUTSCENE_001_009, new ActionParametered[] {
                            new ActionParametered(MainSceneHandler.Instance.SceneConfig, 
                                                    MainSceneHandler.Instance.SceneConfig, 
                                                    (int)BabelConsts.ACHIEVEMENTS.SC001_COMPLETE),
                            new ActionParametered(MainSceneHandler.Instance.Persistent,
                                                    MainSceneHandler.Instance.Persistent,
                                                    new PersistentParameters(PersistentParameters.PersistentAction.Remove, BabelConsts.ITEM.TELETRANSPORT_CLUE)
                                                 ),
                            new ActionWaiter(MainSceneHandler.Instance, 1f),
                            new ActionParametered(Platform, 
                                                    Platform,
                                                    Sc001PlatformBehaviour.PlatformAction.HIDE),
                            new ActionWaiter(MainSceneHandler.Instance, 1f),
                            new ActionParametered(MainSceneHandler.Instance, 
                                                    MainSceneHandler.Instance, 
                                                    MainSceneHandler.Instance.SceneConfig.NextScene)
                 });
    }

    /// <summary>
    /// A single step passes the barrier to the Mover, with no DISAPPEAR action as there is in
    /// CUTSCENE_001_007.
    /// </summary>
    private Cutscene GetCutscene001_010()
    {
        return new Cutscene(CUTSCENE_001_010, new ActionParametered[] {
                            new ActionParametered(Barrier, 
                                                    MainSceneHandler.Instance.SceneConfig.Mover, 
                                                    Barrier)
                 });
    }

    /// <summary>
    /// A monologue with no right-hand speaker. Passing a null SpeakerConfig leaves that side empty.
    /// </summary>
    private Cutscene GetCutscene001_011()
    {
        ChatFrameBehaviour chat = MainSceneHandler.Instance.Chat;
            
        // The frame is hidden after the three monologue lines, and only then is
        // SC001_FIRST_RECEPTION recorded through the scene config.
        List<ActionParametered> actions = new List<ActionParametered>()
        {
            new ActionParametered(chat, chat, new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, null, showReputationL:false, showReputationR:false, showNext:true)),
            new ActionParametered(MainCharacter, MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT10),
            new ActionParametered(MainCharacter, MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT11),
            new ActionParametered(MainCharacter, MainCharacter, Sc001MainCharacterBehaviour.ACTIONN_KEY.CHAT12),
            new ActionParametered(chat, chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE),
            new ActionParametered(MainSceneHandler.Instance.SceneConfig, MainSceneHandler.Instance.SceneConfig, (int)BabelConsts.ACHIEVEMENTS.SC001_FIRST_RECEPTION)
        };

        return new Cutscene(CUTSCENE_001_011, actions);
    }
}
