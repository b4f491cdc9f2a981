/// <summary>
/// Scene 8 names for global achievement ids.
/// </summary>
public static class AchievementsConst
{
    /// <summary>
    /// Each id is the underlying integer of an ACHIEVEMENTS member, so these ids fit int parameters
    /// such as AchievementIsDone's.
    /// </summary>
    public const int    SC_008_GAME_001_DONE            = (int)BabelConsts.ACHIEVEMENTS.SC008_GAME1;
    public const int    SC_008_PILE_FALLS               = (int)BabelConsts.ACHIEVEMENTS.SC008_PILE_DOWN;
    public const int    SC_008_ROBOT_KICKED_1           = (int)BabelConsts.ACHIEVEMENTS.SC008_GAME_KICK;
    public const int    SC_008_ROBOT_CHAT_GAME_DONE     = (int)BabelConsts.ACHIEVEMENTS.SC008_ROBOT_FIRST_CONVERSATION;
    public const int    SC_008_ROBOT_KICKED_2           = (int)BabelConsts.ACHIEVEMENTS.SC008_SECOND_KICK;
    /// <summary>
    /// Bound to the second robot conversation member, while SC_008_ROBOT_CHAT_GAME_DONE is bound to
    /// the first.
    /// </summary>
    public const int    SC_008_GAME_002_DONE            = (int)BabelConsts.ACHIEVEMENTS.SC008_ROBOT_SECOND_CONVERSATION;
}
