/*
 * Plays the reception scene as a player would, through the receptionist's dialogue games, the
 * book, the barrier and the teleport platform. Reception saves a global achievement bitmask and
 * loads scene001 with Build, which wires the scene config to every object, text file and panel the
 * scene scripts use. Tests then act through clicks and dialogue picks, and they move on only when
 * RunUntil or ReadUntil see the expected page or state. Each saved bit skips a stage already done:
 * Intro the opening monologue, Talked games 1 and 2, and Won game 3, so a test can start at the
 * stage it checks.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ITEM = BabelConsts.ITEM;

public class J16ReceptionTests : GameTest
{
    /// <summary>
    /// Bits 20, 2 and 3 of the saved bitmask, the same numbers the tests check with
    /// AchievementIsDone.
    /// </summary>
    private const long Intro = 1L << 20, Talked = 1L << 2, Won = 1L << 3;

    [Fact]
    public void IntroMonologuePlaysUntilGlobal20IsDone()
    {
        // With nothing saved, the intro monologue plays after load.
        Reception();
        Frames(2);

        ReadIntroMonologue();
        Assert.True(Handler.AchievementIsDone(20));

        // Reloading with achievement 20 done shows no page, so the monologue does not play again.
        Load("scene001", Build);
        Frames(3);
        Assert.Empty(Page());
    }

    [Fact]
    public void ReceptionistTalkLeadsThroughGame1AndGame2ToGlobal2()
    {
        // With Intro saved the monologue is skipped, so clicking the receptionist starts the talk.
        var config = Reception(Intro);

        Click(config.Receptionist);
        RunUntil(() => 0 < Page().Count);
        Assert.Equal(new[] { "01_REC_062" }, Page());
        ReadUntil(() => Page().Contains("01_G1_Q1"));
        // The answers are compared sorted, so the check does not depend on the order they are
        // offered in.
        Assert.Equal(new[] { "01_G1_A1", "01_G1_A2" }, Page().Skip(1).OrderBy(text => text));
        var shown = Page();
        // Picking the question line itself does nothing: the page stays the same.
        Pick("01_G1_Q1");
        Assert.Equal(shown, Page());
        // A2 is wrong for Q1: it gives 01_REC_048 and the game returns to Q1. A1 then moves on to
        // Q2, where A2 is right and leads to 01_REC_049.
        Pick("01_G1_A2");
        Assert.Equal(new[] { "01_REC_048" }, Page());
        Pick("01_REC_048");
        Assert.Equal("01_G1_Q1", Page()[0]);
        Pick("01_G1_A1");
        Assert.Equal("01_G1_Q2", Page()[0]);
        Pick("01_G1_A2");
        Assert.Equal(new[] { "01_REC_049" }, Page());
        Next();
        Assert.Equal("01_G2_Q", Page()[0]);
        Assert.Equal(new[] { "01_G2_RIGHT", "01_G2_WRONG" }, Page().Skip(1).OrderBy(text => text));
        // Game 2 is open, but achievement 2 is only set by its right answer.
        Assert.False(Handler.AchievementIsDone(2));

        Pick("01_G2_RIGHT");
        Assert.Equal(new[] { "01_REC_052" }, Page());
        Assert.True(Handler.AchievementIsDone(2));
        Next();
        Assert.Empty(Page());
    }

    [Fact]
    public void WinningGame3GivesTheClueAndOpensThePlatformWhoseCodeLoadsTheNextScene()
    {
        // With Intro and Talked saved, the receptionist goes straight to game 3, and its
        // reputation bar starts full.
        var config = Reception(Intro | Talked);
        var bar = Chat.SpeakerR.Reputation;

        Click(config.Receptionist);
        RunUntil(() => Page().Contains("01_G3_Q1"));
        Assert.True(bar.gameObject.activeSelf);
        Assert.Equal(1f, bar.Progress);
        // A1 is right for Q1 and A2 is right for Q2, which wins the game.
        Pick("01_G3_A1");
        Assert.Equal("01_G3_Q2", Page()[0]);
        Pick("01_G3_A2");
        // The win's cutscene is unstoppable: this click is dropped, else the barrier would stay.
        Click(config.Platform);
        RunUntil(() => !config.Barrier.gameObject.activeSelf);

        Assert.True(Handler.AchievementIsDone(3));
        // Winning grants achievement 3 and both items, and the receptionist leaves.
        Assert.True(Handler.Persistent.Owned(ITEM.TELETRANSPORT_CLUE_AND_CLIP));
        Assert.True(Handler.Persistent.Owned(ITEM.INFO_CARD));
        Assert.False(config.Receptionist.gameObject.activeSelf);
        Assert.Empty(Page());

        // Clicking the combined item splits it, which gives the clue the platform needs.
        ClickItem(ITEM.TELETRANSPORT_CLUE_AND_CLIP);
        Assert.True(Handler.Persistent.Owned(ITEM.TELETRANSPORT_CLUE));
        Click(config.Platform);
        RunUntil(() => config.Platform.Panel.Root.activeSelf);
        // The right code lights Ok, sets achievement 4, takes the clue and loads the next scene
        // named in Build.
        var state = TypeCode("5MEIR");

        Assert.True(state.ObjOk.activeSelf);
        Assert.True(Handler.AchievementIsDone(4));
        Assert.False(Handler.Persistent.Owned(ITEM.TELETRANSPORT_CLUE));
        RunUntil(() => "scene002" == Application.loadedLevelName);
    }

    [Fact]
    public void BookShowsItsPopupWhileTheReceptionistGlitchesElseJeremySpeaks()
    {
        var config = Reception(Intro);
        var popup = UnityEngine.Object.FindObjectOfType<PopupImageBehaviour>();

        Click(config.Book);
        RunUntil(() => 0 < Page().Count);
        Assert.Equal(new[] { "01_REC_053" }, Page());
        Next();
        Assert.Empty(Page());
        Assert.False(popup.Root.activeSelf);

        // Before the glitch the book only gives a line and no popup; while the receptionist
        // glitches, the book's detail image opens in the popup.
        RunUntil(() => config.Receptionist.IsGlitching);
        Click(config.Book);
        Frames(3);
        Assert.True(popup.Root.activeSelf);
        Assert.Same(config.Book.bookDetail.Image, popup.Image.sprite);
    }

    [Fact]
    public void BarrierClickWalksJeremyToIt()
    {
        var config = Reception(Intro);

        Click(config.Barrier);
        // The click walks the mover until it stands exactly on the barrier, which stays in place.
        RunUntil(() => config.Barrier.transform.position == config.Mover.transform.position);
        Assert.True(config.Barrier.gameObject.activeSelf);
    }

    [Fact]
    public void Game3FailsAfterAllowedIncorrectWrongPicksAndPlaysTheLecture()
    {
        var config = Reception(Intro | Talked);
        Click(config.Receptionist);
        RunUntil(() => Page().Contains("01_G3_Q1"));

        // Each wrong pick but the last keeps Q1 and lowers the bar to 1 - wrong / allowed; with an
        // allowance of 4, one wrong pick would leave 0.75.
        for (int wrong = 1; config.Game3AllowedIncorrect > wrong; ++wrong)
        {
            Pick("01_G3_A2");
            Assert.Equal("01_G3_Q1", Page()[0]);
            Assert.Equal(1f - (float)wrong / config.Game3AllowedIncorrect, Chat.SpeakerR.Reputation.Progress, 4);
        }
        // The pick that reaches the allowance fails the game: 01_REC_073, then a lecture read up
        // to 01_REC_071.
        Pick("01_G3_A2");
        Assert.Equal(new[] { "01_REC_073" }, Page());
        ReadUntil(() => Page().Contains("01_REC_071"));
        Next();

        // Losing grants nothing, and the receptionist stays.
        Assert.Empty(Page());
        Assert.False(Handler.AchievementIsDone(3));
        Assert.False(Handler.Persistent.Owned(ITEM.TELETRANSPORT_CLUE_AND_CLIP));
        Assert.True(config.Receptionist.gameObject.activeSelf);
    }

    [Fact]
    public void WrongTeleportCodeShowsWrongAndStays()
    {
        // With all three saved, the receptionist and the barrier start hidden and the platform's
        // panel opens straight away.
        var config = Reception(Intro | Talked | Won);
        Assert.False(config.Receptionist.gameObject.activeSelf);
        Assert.False(config.Barrier.gameObject.activeSelf);

        Click(config.Platform);
        RunUntil(() => config.Platform.Panel.Root.activeSelf);
        // One wrong character shows Wrong; 90 frames later there is still no achievement 4 and
        // scene001 is still loaded.
        var state = TypeCode("5MEIX");
        Frames(90);

        Assert.True(state.ObjKo.activeSelf);
        Assert.False(state.ObjOk.activeSelf);
        Assert.False(Handler.AchievementIsDone(4));
        Assert.Equal("scene001", Application.loadedLevelName);
    }

    /// <summary>
    /// Loads the reception with these global achievements saved.
    /// </summary>
    private static Sc001SceneConfig Reception(long saved = 0)
    {
        // The bitmask is saved before Load, so the scene starts with these achievements done.
        PlayerPrefs.SetString("babels_0_achievement", saved.ToString());
        Load("scene001", Build);
        return UnityEngine.Object.FindObjectOfType<Sc001SceneConfig>();
    }

    private static void Build()
    {
        // Scene 1, with scene002 as its next scene and Sc001CutScenes as its cutscene type; the
        // three games read their dialogue from these data files.
        var config = SceneKit.Scene<Sc001SceneConfig>(1, "scene002", typeof(Sc001CutScenes));
        config.Game1Text = SceneKit.Data("sc001_game1.txt");
        config.Game2Text = SceneKit.Data("sc001_game2.txt");
        config.Game3Text = SceneKit.Data("sc001_game3.txt");
        config.PictureClue = new Sprite("PictureClue");
        config.MainCharacter = SceneKit.Walker(config).gameObject.AddComponent<Sc001MainCharacterBehaviour>();
        config.Guider = SceneKit.Add<Sc001GuiderBehaviour>("Guider");

        // The receptionist leaves through its disappear clip and also has a glitch clip; the
        // barrier at x = 3 leaves through barrier_disappear.
        var receptionist = Animated("Receptionist", 1, "disappear");
        receptionist.SetClip("glitch", SceneKit.ClipSeconds);
        config.Receptionist = receptionist.gameObject.AddComponent<Sc001ReceptionistBehaviour>();
        config.Barrier = Animated("Barrier", 3, "barrier_disappear").gameObject.AddComponent<Sc001BarrierBehaviour>();

        config.Book = SceneKit.Add<Sc001BookBehaviour>("Book");
        // The book at x = -1 and the platform at x = 4 sit on either side of the receptionist at 1
        // and the barrier at 3.
        config.Book.transform.position = new Vector3(-1, 0, 0);
        config.Book.bookDetail = SceneKit.Add<Sc001BookDetailBehaviour>("BookDetail");
        config.Book.bookDetail.Image = new Sprite("BookDetail");

        config.Platform = SceneKit.Add<Sc001PlatformBehaviour>("Platform");
        config.Platform.transform.position = new Vector3(4, 0, 0);
        var panel = config.Platform.Panel = SceneKit.Add<Sc001TeletransportPanelBehaviour>("Panel");
        panel.Root = new GameObject("Root");
        panel.Root.transform.SetParent(panel.transform);
        // The panel state holds the Ok and Wrong objects that the code tests check.
        var state = SceneKit.Add<Sc001PanelStateBehaviour>("State", panel.Root.transform);
        state.ObjOk = new GameObject("Ok");
        state.ObjOk.transform.SetParent(state.transform);
        state.ObjKo = new GameObject("Wrong");
        state.ObjKo.transform.SetParent(state.transform);
        var input = SceneKit.Add<Sc001InputBehaviour>("Input", panel.Root.transform);
        input.PanelState = state;
        // Five text slots, one per code character; TypeCode reads them back in child order.
        for (int slot = 0; 5 > slot; ++slot)
            SceneKit.Add<Text>("Slot" + slot, input.transform);
        var keyboard = SceneKit.Add<Sc001KeyboardBehaviour>("Keyboard", panel.Root.transform);
        keyboard.Input = input;
        keyboard.KeySound = new AudioClip("key");
        keyboard.SourceSound = keyboard.gameObject.AddComponent<AudioSource>();
        // One key object per entry in KeyValues; TypeCode finds each key by its Value.
        foreach (var value in keyboard.KeyValues)
            SceneKit.Add<Sc001KeyBehaviour>("Key" + value, keyboard.transform);
    }

    /// <summary>
    /// An object whose clip ends by raising the text event named after it, as the game waits for.
    /// </summary>
    private static Animator Animated(string name, float x, string clip)
    {
        var animator = SceneKit.Add<Animator>(name);
        animator.transform.position = new Vector3(x, 0, 0);
        animator.defaultState = "idle";
        animator.SetClip(clip, SceneKit.ClipSeconds, new AnimationEvent("RaiseTextEvent", clip));
        animator.gameObject.AddComponent<AnimationEventsBehaviour>();
        return animator;
    }

    /// <summary>
    /// Presses Next on each page, as a player reads on, until the condition holds.
    /// </summary>
    private static void ReadUntil(Func<bool> done)
    {
        // At most 80 pages are read, so a dialogue that never reaches the condition fails the
        // final assert instead of looping forever.
        for (int pages = 0; 80 > pages && !done(); ++pages)
        {
            var page = string.Join("|", Page());
            // Next must be offered on every page that is read; the message names the stuck page.
            Assert.True(Chat.ShowNext.activeSelf, "no Next on: " + page);
            Next(1);
            // Waits until the page text changes, so the next check sees the new page.
            RunUntil(() => string.Join("|", Page()) != page);
        }
        Assert.True(done());
    }

    private static void ClickItem(ITEM item)
    {
        var button = UnityEngine.Object.FindObjectOfType<BtnInventoryBehaviour>();
        // Opens the inventory only when it is hidden, since the button toggles it.
        if (!button.Inventory.IsShown)
            Click(button);
        Click(button.Inventory.InventoryParent.GetComponentsInChildren<HudInventoryItemBehaviour>().First(cell => item == cell.Item.Id));
        Frames(2);
    }

    /// <summary>
    /// Presses the panel's keys for the code, then its send button; returns the panel's state.
    /// </summary>
    private static Sc001PanelStateBehaviour TypeCode(string code)
    {
        foreach (var value in code)
            UnityEngine.Object.FindObjectsOfType<Sc001KeyBehaviour>().First(key => value == key.Value).DoOnClick();
        var input = UnityEngine.Object.FindObjectOfType<Sc001InputBehaviour>();
        // Joined in order, the slots must spell the code before it is sent.
        Assert.Equal(code, string.Concat(input.GetComponentsInChildren<Text>().Select(slot => slot.text)));
        input.Send();
        // Two frames let the panel show its result before the state is returned.
        Frames(2);
        return input.PanelState;
    }
}
