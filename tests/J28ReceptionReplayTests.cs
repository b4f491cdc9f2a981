/*
 * Tests the scene014 reception replay on a built scene. It has a walker that heads to an InitTo
 * point at (2, 0, 0), a book at the same spot, a receptionist with a glitch clip, a play button
 * and a guider. One test covers the book's line and the glitch, the detail popup shown during the
 * glitch, and a question game in which the pick empties the reputation bar. It also covers a play
 * button that hides itself. Further tests play two cutscenes directly and check that a second talk
 * lists each answer only once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J28ReceptionReplayTests : GameTest
{
    private CharacterMoverBehaviour jeremy;
    private Sc014ReceptionistBehaviour receptionist;
    private Sc014BookBehaviour book;
    private Sc014BtnPlayBehaviour play;

    private void LoadReception()
    {
        Load("scene014", () =>
        {
            var config = SceneKit.Scene<Sc014SceneConfig>(14, null, typeof(Sc014CutScenes));
            config.Game1Text = SceneKit.Data("sc014_game1.txt");
            jeremy = SceneKit.Walker(config);
            config.MainCharacter = jeremy.gameObject.AddComponent<Sc014MainCharacterBehaviour>();
            config.InitToMover = SceneKit.Add<MoverTargetBehaviour>("InitTo");
            config.InitToMover.transform.position = new Vector3(2, 0, 0);
            var animator = SceneKit.Add<Animator>("Receptionist");
            animator.transform.position = new Vector3(5, 0, 0);
            animator.defaultState = "idle";
            animator.SetClip("glitch", SceneKit.ClipSeconds);
            receptionist = config.Receptionist = animator.gameObject.AddComponent<Sc014ReceptionistBehaviour>();
            book = config.Book = SceneKit.Add<Sc014BookBehaviour>("Book");
            book.transform.position = new Vector3(2, 0, 0);
            book.BookDetail = SceneKit.Add<Sc014BookDetailBehaviour>("BookDetail");
            book.BookDetail.Image = new Sprite("BookDetail");
            play = SceneKit.Add<Sc014BtnPlayBehaviour>("BtnPlay");
            config.Guider = SceneKit.Add<Sc001GuiderBehaviour>("Guider");
        });
    }

    private void TalkToReceptionist()
    {
        Click(receptionist);
        // The talk is ready once the page shows three entries.
        RunUntil(() => 3 == Page().Count);
    }

    [Fact]
    public void WalkBookGlitchAndAQuestionGameThatEveryPickAngers()
    {
        LoadReception();
        // Waits for the walker to reach the InitTo point, where the book stands.
        RunUntil(() => new Vector3(2, 0, 0) == jeremy.transform.position);

        Click(book);
        Frames(3);
        // Before the glitch, clicking the book shows a single line, and Next clears it.
        Assert.Equal(new[] { "01_REC_053" }, Page());
        Next();
        Assert.Empty(Page());

        var animator = receptionist.GetComponent<Animator>();
        RunUntil(() => "glitch" == animator.CurrentState);
        Click(book);
        Frames(3);
        // Clicked while the receptionist is glitching, the book opens the shared image popup with
        // its detail sprite.
        Assert.True(PopupImageBehaviour.Instance.Root.activeSelf);
        Assert.Equal("BookDetail", PopupImageBehaviour.Instance.Image.sprite.name);
        RunUntil(() => "idle" == animator.CurrentState);

        TalkToReceptionist();
        Assert.Equal(new[] { "14_REC_001", "14_REC_003", "14_REC_004" }, Page());
        Assert.Equal(1, Chat.SpeakerR.Reputation.Fill.fillAmount);
        Pick("14_REC_003");
        // After the pick, only the first entry changes, from 14_REC_001 to 14_REC_002, and the two
        // answers stay offered.
        Assert.Equal(new[] { "14_REC_002", "14_REC_003", "14_REC_004" }, Page());
        // One pick takes the right speaker's fill from 1 to 0.
        Assert.Equal(0, Chat.SpeakerR.Reputation.Fill.fillAmount);
        Assert.Equal(ChatExpressions.Angry, Chat.SpeakerR.Expression);
        Assert.Equal(ChatExpressions.Sad, Chat.SpeakerL.Expression);

        play.OnClick();
        Assert.False(play.gameObject.activeSelf);
    }

    [Fact]
    public void GuideAndMonologueCutscenesPlayInTheReplayedReception()
    {
        LoadReception();
        // Played directly, without any click, so only the cutscenes themselves are under test.
        Handler.PlayCutscene(Sc014CutScenes.CUTSCENE_001_003);
        Frames(3);
        Assert.Equal(new[] { "01_REC_052" }, Page());
        Assert.True(Handler.AchievementIsDone(2));
        Next();
        Assert.Empty(Page());

        Handler.PlayCutscene(Sc014CutScenes.CUTSCENE_001_011);
        Frames(3);
        ReadIntroMonologue();
        Assert.True(Handler.AchievementIsDone(20));
    }

    [Fact]
    public void SecondTalkShowsEachAnswerOnce()
    {
        LoadReception();
        TalkToReceptionist();
        Pick("14_REC_004");

        Click(receptionist);
        Frames(6);

        // Skip(1) ignores the first entry. Each answer, including the one already picked, must
        // appear exactly once in the rest.
        Assert.Equal(new[] { "14_REC_003", "14_REC_004" }, Page().Skip(1));
    }
}
