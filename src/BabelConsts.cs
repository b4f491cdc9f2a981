/// <summary>
/// Holds the game's shared keys and identifiers: prefab paths, scene event keys, tracker strings,
/// and the enums for achievements, characters and inventory items. Achievement values are bit
/// positions in a per-scene mask of type long kept by BabelsPersistent, so they must stay within 0
/// to 63. Item values are saved to PlayerPrefs as integers, so reordering ITEM would change what a
/// saved inventory means. SC012_DELIVERED01 has no explicit value and follows 31, so the six
/// delivery values run from 32 to 37, up to METAL_BAR_GOT at 38. The INVENTORY_ITEM_*,
/// CALL_FIRST_IS_DONE and GET_FIRST_CALL entries reuse earlier values, so setting either name sets
/// the same bit. Text returns one shared BabelConstsText whose indexer builds keys such as
/// "SCN003_012" for scene 3 and index 12, reading the scene id through MainSceneHandler.Instance on
/// each call.
/// </summary>
public class BabelConsts
{
    public const string                             PREFAB_REPUTATION           = "prefabs/reputation";
    public const string                             PREFAB_SPEAKER              = "prefabs/speaker";
    public const string                             PREFAB_TEXT                 = "prefabs/text_chat";
    public const string                             EVENT_ADD_ITEM              = "_event_add_item_";
    public const string                             EVENT_REMOVE_ITEM           = "_event_remove_item_";
    public const string                             EVENT_TEXT                  = "_event_chat_text_";
    public const string                             EVENT_ITEM_CLICK            = "_inventory_item_click_";
    public const string                             EVENT_ITEM_DRAG             = "_inventory_item_drag_";
    public const string                             EVENT_ITEM_DROP             = "_inventory_item_drop_";
    public const string                             EVENT_ACHIEVEMENT           = "_inventory_achievement_";
    public const string                             EVENT_DATA_TEXT_NEXT        = "_event_data_text_next_";
    public const string                             EVENT_CALL_IN               = "_event_call_in_";
    public const string                             TrackerCategory             = "BabelsQuestDemo";
    public const string                             TrackerActionAchievement    = "BabelsQuestAchievement";

    public enum ACHIEVEMENTS
    {
        GAME_SCANNER                                = 0,
        SIGN_DOOR2                                  = 1,
        SC001_INTRO                                 = 2,
        SC001_GAME3                                 = 3,
        SC001_COMPLETE                              = 4,
        SC004_DRAWER01                              = 5,
        SC004_DRAWER02                              = 6,
        SC004_DRAWERBACK                            = 7,
        SC004_TRASHCAN                              = 8,
        SC005_SCORED                                = 9,
        SIGN_DOOR4                                  = 10,
        MEETING_PAPER_FELL                          = 11,
        MEETING_PAPER_PICKED                        = 12,
        SC008_GAME1                                 = 13,
        SC008_GAME2                                 = 14,
        SC010_GAME1                                 = 15,
        SC010_GAME2                                 = 16,
        SC011_DONE                                  = 17,
        SC013_BOSS1                                 = 18,
        SC004_FIRST_CALL                            = 19,
        SC001_FIRST_RECEPTION                       = 20,
        LABEL_DOOR_1                                = 21,
        LABEL_DOOR_2                                = 22,
        LABEL_DOOR_3                                = 23,
        LABEL_DOOR_4                                = 24,
        SC009_PUZZLE_FIXED                          = 25,
        SC008_PUZZLE_SENT                           = 26,
        SC008_PILE_DOWN                             = 27,
        SC008_GAME_KICK                             = 28,
        SC008_ROBOT_FIRST_CONVERSATION              = 29,
        SC008_SECOND_KICK                           = 30,
        SC008_ROBOT_SECOND_CONVERSATION             = 31,
        SC012_DELIVERED01,
        SC012_DELIVERED02,
        SC012_DELIVERED03,
        SC012_DELIVERED04,
        SC012_DELIVERED05,
        SC012_DELIVERED06,
        METAL_BAR_GOT                              = 38,
        FALSE_WALL_REMOVED                         = 39,
        INVENTORY_ITEM_5                           = SC004_DRAWER01,
        INVENTORY_ITEM_6                           = SC004_DRAWER02,
        INVENTORY_ITEM_8                           = SC004_TRASHCAN,
        INVENTORY_ITEM_9                           = SC005_SCORED,
        CALL_FIRST_IS_DONE                         = SC004_FIRST_CALL,
        GET_FIRST_CALL                             = SC001_COMPLETE,
    }

    public enum CHARACTERS
    {
        Jeremy,
        Onega,
        Florence,
        Robot,
        OldMan,
        Receptionist,
        Janitor,
        GrumpyMan,
        Common
    }

    public enum ITEM
    {
        INFO_CARD,
        TELETRANSPORT_CLUE_AND_CLIP,
        TELETRANSPORT_CLUE,
        CLIP,
        PAPER_DRAWER01,
        SANDWICH_TASTELESS,
        MEDICAL_ROBE,
        SIGN_DOOR1,
        SIGN_DOOR2,
        SIGN_DOOR3,
        SIGN_DOOR4,
        PAPER_WET,
        MAIL_PACKAGE_1,
        MAIL_PACKAGE_2,
        MAIL_PACKAGE_3,
        MAIL_PACKAGE_4,
        MAIL_PACKAGE_5,
        MAIL_PACKAGE_6,
        PUZZLE_FIXED,
        BAZAAR_ELEVATOR,
        METAL_BAR

    }

    private static BabelConstsText                  sceneText   = new BabelConstsText();

    public static BabelConstsText                   Text
    {
        get
        {
            return sceneText;
        }
    }
}

public class BabelConstsText
{
    public string       this[int index]
    {
        get
        {
            return string.Format("SCN{0:000}_{1:000}", MainSceneHandler.Instance.SceneConfig.SceneId, index);
        }
    }
}
