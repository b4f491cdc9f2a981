/*
 * Exercises single scene scripts on bare scenes: an incoming call and its cutscene, a camera that
 * follows a reference within limits, arrow-key walking, a face timeline with sound, localized text
 * with pinyin, and animation events turned into scene events. Each test builds only the objects
 * its script needs inside Load, then drives the script through frames, key presses or direct
 * calls. Results are read from object state, sprite names and the log. Where events matter, a
 * Recorder registered after Load sees only what happens afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J13J15ScriptsTests : GameTest
{
    /// <summary>
    /// Keeps every scene event handed to it, in the order they are raised.
    /// </summary>
    public class Recorder : ISceneEventHandler
    {
        public readonly List<SceneEvent> Events = new List<SceneEvent>();

        public void HandleEvent(SceneEvent theEvent)
        {
            Events.Add(theEvent);
        }
    }

    /// <summary>
    /// The call's cutscene: hands its data to the scene config, which marks it as an achievement.
    /// </summary>
    public class CallCutscenes : CutsceneBehaviour
    {
        /// <summary>
        /// Only the csc_call key gets a cutscene, made of a single parametered action on the
        /// current scene config; any other key yields null.
        /// </summary>
        protected override Cutscene BuildCutscene(string key, object data = null)
        {
            return "csc_call" == key
                ? new Cutscene(key, new[] { new ActionParametered(this, MainSceneHandler.Instance.SceneConfig, data) })
                : null;
        }
    }

    [Fact]
    public void IncomingCallShowsTheCallerAndPickUpPlaysItsCutscene()
    {
        CurrentCallBehaviour current = null;
        Load("scene004", () =>
        {
            // The third argument makes CallCutscenes the scene's cutscene type, so csc_call is
            // resolved through it.
            SceneKit.Scene<SceneConfig>(4, null, typeof(CallCutscenes));
            current = SceneKit.Add<CurrentCallBehaviour>("CurrentCall");
            current.ImgCaller = SceneKit.Add<Image>("Caller", current.transform);
            // The current-call view starts hidden; the call behaviour must show it when a call
            // comes in.
            current.gameObject.SetActive(false);
            SceneKit.Add<CallBehaviour>("Call").CurrentCall = current;
        });

        // The call names the caller's call face, the cutscene to play on pick-up and the data that
        // cutscene receives, 19.
        Handler.RaiseEvent(new SceneEvent(BabelConsts.EVENT_CALL_IN, new CallData
        {
            CallerImage = GameConfig.Instance.FindFace(BabelConsts.CHARACTERS.Onega).CallFace,
            Cutscene = "csc_call",
            CutsceneData = 19
        }));
        Frames();
        Assert.True(current.gameObject.activeSelf);
        Assert.Equal("call_Onega", current.ImgCaller.sprite.name);

        // Picking up hides the view and plays csc_call, whose action marks achievement 19 from
        // CutsceneData.
        current.PickUp();
        Frames();

        Assert.False(current.gameObject.activeSelf);
        Assert.True(Handler.AchievementIsDone(19));
    }

    /// <summary>
    /// The limits span x -10..10 and the view is 800 / 600 * 10 = 13.33 wide, so the camera's x
    /// stays within -3.33..3.33.
    /// </summary>
    [Theory]
    [InlineData(2, 2)]
    [InlineData(8, 10 - 20f / 3)]
    [InlineData(-8, 20f / 3 - 10)]
    public void CameraFollowsItsReferenceOnXInsideTheLimits(float reference, float expected)
    {
        BabelCameraAdjusterX adjuster = null;
        Load("scene004", () =>
        {
            adjuster = SceneKit.Camera().gameObject.AddComponent<BabelCameraAdjusterX>();
            adjuster.Reference = new GameObject("Jeremy").transform;
            adjuster.Limits = SceneKit.Add<BoxCollider2D>("Limits");
            adjuster.Limits.size = new Vector2(20, 10);
        });

        // The reference is raised to y = 3, but only x is followed: the camera keeps y 0 and z
        // -10.
        adjuster.Reference.position = new Vector3(reference, 3, 0);
        Frames();

        Assert.Equal(expected, adjuster.transform.position.x, 3);
        Assert.Equal(new Vector2(0, -10), new Vector2(adjuster.transform.position.y, adjuster.transform.position.z));
    }

    [Fact]
    public void ArrowKeysWalkAndTurnTheCharacter()
    {
        MoveAnimation walker = null;
        Load("scene004", () =>
        {
            walker = SceneKit.Add<MoveAnimation>("Jeremy");
            walker.Animator = walker.gameObject.AddComponent<Animator>();
        });

        // Thirty frames of holding right bring the walk speed to 3, with the character facing
        // right and moved past x = 1.
        Input.PressKey(KeyCode.RightArrow);
        Frames(30);
        Assert.Equal(3, walker.Animator.GetFloat("speed"));
        // Playback speed is (3 + 1) * 5 / 3 / 3 = 20/9, about 2.222, compared to three places.
        Assert.Equal((3 + 1) * 5 / 3f / 3, walker.Animator.speed, 3);
        Assert.Equal(1, walker.transform.localScale.x);
        var x = walker.transform.localPosition.x;
        Assert.True(1 < x);

        // After release the position holds still within five frames and playback speed is back to
        // 1.
        Input.ReleaseKey(KeyCode.RightArrow);
        Frames(5);
        Assert.Equal(x, walker.transform.localPosition.x);
        Assert.Equal(1, walker.Animator.speed);

        // Left flips the character by setting local x scale to -1 and moves it back below the
        // recorded x.
        Input.PressKey(KeyCode.LeftArrow);
        Frames(5);
        Assert.Equal(-1, walker.transform.localScale.x);
        Assert.True(x > walker.transform.localPosition.x);
    }

    [Fact]
    public void FaceTimelinePlaysWithItsSound()
    {
        Montoya montoya = null;
        Load("scene004", () =>
        {
            montoya = SceneKit.Add<Montoya>("Montoya");
            montoya.Audio = montoya.gameObject.AddComponent<AudioSource>();
            montoya.Expression = montoya.gameObject.AddComponent<FaceExpression>();
            // Four named sprites for the timeline; the eyes and mouth children added below are the
            // renderers it sets.
            montoya.Expression.Sprites = new[] { "eyes001", "eyes002", "talking", "mouth" }.Select(name => new Sprite(name)).ToArray();
            SceneKit.Add<SpriteRenderer>("eyes", montoya.transform);
            SceneKit.Add<SpriteRenderer>("mouth", montoya.transform);
        });
        var eyes = montoya.transform.Find("eyes").GetComponent<SpriteRenderer>();
        var mouth = montoya.transform.Find("mouth").GetComponent<SpriteRenderer>();

        // Talk starts the sound and sets the eyes at once; the mouth stays empty until the
        // timeline reaches it.
        montoya.Talk();
        Assert.True(montoya.Audio.isPlaying);
        Assert.Equal("eyes001", eyes.sprite.name);
        Assert.Null(mouth.sprite);

        // By frame 15 the mouth shows talking; 270 frames later the eyes show eyes002, the mouth
        // shows mouth and the timeline has stopped.
        Frames(15);
        Assert.Equal("talking", mouth.sprite.name);
        Frames(270);
        Assert.Equal("eyes002", eyes.sprite.name);
        Assert.Equal("mouth", mouth.sprite.name);
        Assert.False(montoya.Expression.IsPlaying);
    }

    [Fact]
    public void SetTextShowsEachLineWithItsPinyinAndLogsTheSizes()
    {
        SetText setText = null;
        Load("scene004", () =>
        {
            setText = SceneKit.Add<SetText>("SetText");
            setText.text1 = Localized("Text1");
            setText.text2 = Localized("Text2");
            setText.text3 = Localized("Text3");
        });

        // The pinyin line has an underscore for each digit or dot in the text and pinyin syllables
        // for the Chinese, and it is shown.
        Assert.Equal("1.你好.你叫什么名字", setText.text3.Text.text);
        Assert.Equal("_ _ nǐ hǎo _ nǐ jiào shén me míng zì", setText.text3.Pinyin.text);
        Assert.True(setText.text3.Pinyin.gameObject.activeSelf);
        var sizes = new[] { setText.text1.Size, setText.text2.Size, setText.text3.Size };
        // The three line sizes have heights 3, 2 and 2, and the string form of each size must
        // appear in the log.
        Assert.Equal(new float[] { 3, 2, 2 }, sizes.Select(size => size.y));
        Assert.All(sizes, size => Assert.Contains(size.ToString(), Logs));
    }

    /// <summary>
    /// Adds a localized text with its Line and Pinyin children, which SetText fills in.
    /// </summary>
    private static TextLocalizedBehaviour Localized(string name)
    {
        var text = SceneKit.Add<TextLocalizedBehaviour>(name);
        text.Text = SceneKit.Add<Text>("Line", text.transform);
        text.Pinyin = SceneKit.Add<Text>("Pinyin", text.transform);
        return text;
    }

    [Fact]
    public void ClipEndEventsBecomeSceneEvents()
    {
        Animator animator = null;
        Load("scene008", () =>
        {
            SceneKit.Scene<SceneConfig>(8);
            animator = SceneKit.Add<Animator>("Robot");
            // The kick clip carries a finish event and a text event, both handled by the
            // AnimationEventsBehaviour added to the same object.
            animator.SetClip("kick", SceneKit.ClipSeconds,
                new AnimationEvent("RaiseFinishEvent", "kick"),
                new AnimationEvent("RaiseTextEvent", "disappear"));
            animator.gameObject.AddComponent<AnimationEventsBehaviour>();
        });
        var recorder = new Recorder();
        Handler.AddEventHandler(recorder);

        animator.Play("kick");
        Frames(20);

        // After twenty frames the recorder must hold exactly these two events, in order, each key
        // paired with its string argument, and each sent by the events behaviour.
        Assert.Equal(new[] { AnimationEventsBehaviour.EVENT_ANIMATION_FINISH + " kick", BabelConsts.EVENT_TEXT + " disappear" },
            recorder.Events.Select(e => e.Key + " " + e.EventData));
        Assert.All(recorder.Events, e => Assert.IsType<AnimationEventsBehaviour>(e.Sender));
    }
}
