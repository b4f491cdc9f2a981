/*
 * Covers the scene-eight bazaar: the old man's quiz, the fixed puzzle handed over at the elevator,
 * the door, and the pile and robot chain. LoadBazaar saves a global achievement mask, then builds
 * every actor at its own x, with text files, a speaker face and animation clips. Clip gives each
 * animated object a clip whose end raises a finish event. The tests drive dialogue with Page, Pick
 * and Next and wait on achievements, animator states and level names.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class J22BazaarTests : GameTest
{
    /// <summary>
    /// These are bits 13 and 25 of the global mask; QuizWon | PuzzleFixed is saved as "33562624"
    /// (8192 + 33554432), and 13 is the achievement the won quiz sets.
    /// </summary>
    private const long QuizWon = 1L << 13;
    private const long PuzzleFixed = 1L << 25;
    private const BabelConsts.ITEM Puzzle = BabelConsts.ITEM.PUZZLE_FIXED;

    private Sc008SceneConfig config;
    private Sc008DoorBehaviour door;

    /// <summary>
    /// The bazaar on one line: door, elevator (tagged as a drop target), Jeremy, old man, pile and
    /// robot; the clips the scene waits for end with their finish events.
    /// </summary>
    private void LoadBazaar(long savedAchievements = 0)
    {
        PlayerPrefs.SetString("babels_0_achievement", savedAchievements.ToString());
        Load("scene008", () =>
        {
            config = SceneKit.Scene<Sc008SceneConfig>(8, null, typeof(Sc008CutScenes));
            config.Game1Text = SceneKit.Data("sc008_game1.txt");
            config.GameKickText = SceneKit.Data("sc008_gamekick.txt");
            config.GameRobotChatText = SceneKit.Data("sc008_gamerobotchat.txt");
            // The old man's face is the first GameConfig face whose Character is OldMan; First
            // throws if there is none.
            config.OldManSpeaker = Object.FindObjectOfType<GameConfig>().Faces.First(face => BabelConsts.CHARACTERS.OldMan == face.Character);
            var jeremy = SceneKit.Walker(config);
            config.MainCharacter = jeremy.gameObject.AddComponent<Sc008MainCharacterBehaviour>();
            config.MainCharacter.CharacterAnimator = Clip(jeremy.gameObject, "kick");
            door = Place<Sc008DoorBehaviour>("Door", -6);
            door.NextLevel = "scene010";
            config.Elevator = Place<Sc008ElevatorBehaviour>("Elevator", -4);
            config.Elevator.PuzzleLevel = "scene009";
            Clip(config.Elevator.gameObject, "elevator_open");
            // The elevator gets a collider plus a BAZAAR_ELEVATOR item component, the same pair
            // the scene-three drop test uses for a drop target.
            config.Elevator.gameObject.AddComponent<BoxCollider2D>();
            config.Elevator.gameObject.AddComponent<GameItemBehaviour>().Item = BabelConsts.ITEM.BAZAAR_ELEVATOR;
            config.OldMan = Place<Sc008OldManBehaviour>("OldMan", 2);
            config.Pile = Place<Sc008PileBehaviour>("Pile", 4);
            config.Pile.PileAnimator = Clip(config.Pile.gameObject, "metal_pieces");
            config.Robot = Place<Sc008RobotBehaviour>("Robot", 6);
        });
    }

    /// <summary>
    /// Reuses an Animator already on the owner, so several clips can share one component; SetClip
    /// ends each clip with a RaiseFinishEvent event that carries the clip name, and every call adds
    /// an AnimationEventsBehaviour.
    /// </summary>
    private static Animator Clip(GameObject owner, string clip)
    {
        var animator = owner.GetComponent<Animator>();
        if (null == animator)
            animator = owner.AddComponent<Animator>();
        animator.SetClip(clip, SceneKit.ClipSeconds, new AnimationEvent("RaiseFinishEvent", clip));
        owner.AddComponent<AnimationEventsBehaviour>();
        return animator;
    }

    [Fact]
    public void OldMansQuizWonOpensTheElevatorToThePuzzleLevel()
    {
        LoadBazaar();
        // The quiz opens without a click: the page holds four entries, the first being question
        // Q1.
        RunUntil(() => 4 == Page().Count);
        Assert.Equal("02_BAZ_QUIZ_Q1", Page()[0]);

        Pick("02_BAZ_QUIZ_A2");
        Assert.Equal(new[] { "02_BAZ_QUIZ_Q2" }, Page());
        // After the A2 pick, the right-hand speaker's reputation progress reads 0.7, compared to
        // three places.
        Assert.Equal(0.7, Chat.SpeakerR.Reputation.Progress, 3);
        Next();
        Pick("02_BAZ_QUIZ_A1");
        Assert.True(Handler.AchievementIsDone(13));

        RunUntil(() => Page().Contains("02_BAZ_004"));
        Next();
        RunUntil(() => Page().Contains("02_BAZ_005"));
        Assert.False(config.OldMan.gameObject.activeSelf);
        Next();
        Click(config.Elevator);
        RunUntil(() => "scene009" == Application.loadedLevelName);
    }

    [Fact]
    public void QuizIsLostAtTheFourthWrongPick()
    {
        LoadBazaar();
        RunUntil(() => 4 == Page().Count);
        // Three wrong picks each show Q3 and are passed with Next; the fourth pick ends the quiz
        // with an empty page, negative progress and no achievement 13.
        for (int wrong = 1; 4 > wrong; ++wrong)
        {
            Pick("02_BAZ_QUIZ_A3");
            Assert.Equal(new[] { "02_BAZ_QUIZ_Q3" }, Page());
            Next();
        }
        Pick("02_BAZ_QUIZ_A3");

        Assert.Empty(Page());
        Assert.True(0 > Chat.SpeakerR.Reputation.Progress);
        Assert.False(Handler.AchievementIsDone(13));
        Click(config.Elevator);
        Frames(30);
        Assert.Equal("scene008", Application.loadedLevelName);
    }

    [Fact]
    public void FixedPuzzleIsGivenOnReturnAndTakenByTheElevator()
    {
        LoadBazaar(QuizWon | PuzzleFixed);
        RunUntil(() => Handler.Persistent.Owned(Puzzle));

        DropItem(Puzzle, config.Elevator.transform.position);
        // Dropping the puzzle on the elevator's position plays elevator_close, sets achievement 26
        // and removes the puzzle from the inventory.
        RunUntil(() => "elevator_close" == config.Elevator.GetComponent<Animator>().CurrentState);
        Assert.True(Handler.AchievementIsDone(26));
        Assert.False(Handler.Persistent.Owned(Puzzle));

        // Once the puzzle is given, the elevator loads nothing within five frames, while the door
        // now leads to scene010.
        Click(config.Elevator);
        Frames(5);
        Assert.Equal("scene008", Application.loadedLevelName);
        door.OnClick(new PointerEventData());
        RunUntil(() => "scene010" == Application.loadedLevelName);
    }

    [Fact]
    public void HeldPuzzleKeepsTheDoorShutAndStaysHeldWhenDroppedAwayFromTheElevator()
    {
        LoadBazaar(QuizWon | PuzzleFixed);
        RunUntil(() => Handler.Persistent.Owned(Puzzle));

        door.OnClick(new PointerEventData());
        RunUntil(() => Page().Contains("02_BAZ_007"));
        Next();
        // The point (2, 3, 0) is away from the elevator at x = -4, so the puzzle is kept and
        // achievement 26 stays unset.
        DropItem(Puzzle, new Vector3(2, 3, 0));
        Frames(30);

        Assert.Equal("scene008", Application.loadedLevelName);
        Assert.True(Handler.Persistent.Owned(Puzzle));
        Assert.False(Handler.AchievementIsDone(26));
    }

    [Fact]
    public void PileAndRobotLeadThroughKicksTalkAndTheChatGame()
    {
        LoadBazaar(QuizWon);
        Click(config.Pile);
        RunUntil(() => Page().Contains("02_BAZ_008"));
        Assert.True(Handler.AchievementIsDone(27));
        Next();

        Click(config.Pile);
        RunUntil(() => Page().Contains("02_BAZ_KICK_1"));
        Pick("02_BAZ_KICK_1");
        RunUntil(() => Page().Contains("02_BAZ_KICK_3"));
        Assert.False(Handler.AchievementIsDone(28));
        Pick("02_BAZ_KICK_3");
        RunUntil(() => Page().Contains("02_BAZ_009"));
        Assert.True(Handler.AchievementIsDone(28));
        Next();

        // Jeremy and the robot take turns (the robot's first line is key 012, Jeremy's next one
        // 011); Jeremy's clickable lines have no Next button, so they are clicked.
        Click(config.Pile);
        // The expected order is 010, 012, 011, then 013 to 026, because Range(13, 14) yields
        // fourteen numbers, each prefixed "02_BAZ_0"; every line must stand alone on the page.
        foreach (var line in new[] { 10, 12, 11 }.Concat(Enumerable.Range(13, 14)).Select(n => "02_BAZ_0" + n))
        {
            RunUntil(() => Page().SequenceEqual(new[] { line }));
            if (Chat.ShowNext.activeSelf)
                Next();
            else
                Pick(line);
        }
        RunUntil(() => Handler.AchievementIsDone(29));

        Click(config.Pile);
        RunUntil(() => 4 == Page().Count);
        Assert.True(Handler.AchievementIsDone(30));
        Pick("02_BAZ_CHAT_1");
        Pick("02_BAZ_CHAT_2");
        RunUntil(() => Page().Contains("02_BAZ_032"));
        Assert.True(Handler.AchievementIsDone(31));
    }
}
