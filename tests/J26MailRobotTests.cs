/*
 * Tests the scene012 mail puzzle on a minimal scene built with SceneKit. The scene has a door, a
 * robot and a board of three packages and three receivers. The robot has an animator whose serve
 * clip carries an event, a reputation bar and swappable eyes. Deliver replays one drag in
 * event-system order, and each receiver expects the package made in the same loop pass. One test
 * runs correct deliveries through the serve, the robot's last item and the door. The other shows
 * wrong deliveries lowering the bar until the robot is KO and the board resets.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class J26MailRobotTests : GameTest
{
    /// <summary>
    /// Set inside the load callback, so it is only valid after LoadMailRoom has run.
    /// </summary>
    private Sc012SceneConfig config;
    /// <summary>
    /// Index i holds the package with id i + 1, in creation order.
    /// </summary>
    private Sc012MailingPackageBehaviour[] packages;
    /// <summary>
    /// Index i holds the receiver that expects packages[i], so Deliver(i, i) is always a correct
    /// delivery.
    /// </summary>
    private Sc012MailingReceiverBehaviour[] receivers;

    [Fact]
    public void DeliveredPackagesMakeTheRobotServeThenGiveTheLastOne()
    {
        LoadMailRoom();
        config.Robot.OnPointerClick(null);
        // Clicking the robot opens the board; the wait ends once its root object is active.
        RunUntil(() => config.Board.Root.activeSelf);
        Deliver(0, 0);
        Deliver(2, 2);
        // Deliveries at indexes 0 and 2 are expected to complete achievements 32 and 34 while the
        // middle one is still pending.
        Assert.True(Handler.AchievementIsDone(32) && Handler.AchievementIsDone(34));
        Deliver(1, 1);
        Assert.True(Handler.AchievementIsDone(33));
        // The third correct delivery closes the board and starts the robot's serve animation.
        Assert.False(config.Board.Root.activeSelf);
        Assert.Equal("mailing_serve", config.Robot.GetComponent<Animator>().CurrentState);
        // Nothing shows the serve's end but its cutscene finishing on the clip's event.
        var current = typeof(MainSceneHandler).GetField("currentCutscene", BindingFlags.NonPublic | BindingFlags.Instance);
        // GetValue reads the handler's private field on every poll, so the loop ends once no
        // cutscene is set.
        RunUntil(() => null == current.GetValue(Handler));

        // A click after the serve gives only MAIL_PACKAGE_2; the next assertion checks that
        // MAIL_PACKAGE_1 is not owned.
        config.Robot.OnPointerClick(null);
        RunUntil(() => Handler.Persistent.Owned(BabelConsts.ITEM.MAIL_PACKAGE_2));
        Assert.False(Handler.Persistent.Owned(BabelConsts.ITEM.MAIL_PACKAGE_1));

        // The door's NextLevel was set to scene013 when the scene was built.
        config.Door01.OnClick(null);
        RunUntil(() => "scene013" == Application.loadedLevelName);
    }

    [Fact]
    public void AWrongDeliveryDropsTheBarAndAtMaxFailsTheRobotIsKoAndTheBoardStartsOver()
    {
        LoadMailRoom();
        config.Robot.OnPointerClick(null);
        RunUntil(() => config.Board.Root.activeSelf);
        Deliver(0, 0);
        // Package index 1 dropped on receiver 2, which expects index 2: one fail takes the bar
        // from full to 0.5, and the board stays open.
        Deliver(1, 2);
        Assert.Equal(1, config.Robot.Fails);
        Assert.Equal(0.5f, config.Robot.Reputation.Progress);
        Assert.False(Handler.AchievementIsDone(33) || Handler.AchievementIsDone(34));
        Assert.True(config.Board.Root.activeSelf);

        // A second wrong delivery is the last allowed fail: the eyes swap to KO, the board closes,
        // Fails returns to 0 and the bar refills.
        Deliver(2, 1);
        Assert.True(config.Robot.EyesKO.IsSwapping);
        Assert.False(config.Board.Root.activeSelf);
        Assert.Equal(0, config.Robot.Fails);
        Assert.Equal(1f, config.Robot.Reputation.Progress);
        // Achievement 32 is expected to be not done even though package 0 was delivered correctly
        // before the fails.
        Assert.False(Handler.AchievementIsDone(32));
    }

    /// <summary>
    /// Drags a package onto a receiver as the event system would: the drop comes before the end
    /// of the drag.
    /// </summary>
    private void Deliver(int package, int receiver)
    {
        // The same event data is passed to all four calls, positioned at (400, 300) with the main
        // camera as the event camera.
        var data = new PointerEventData { position = new Vector2(400, 300), dragging = true, enterEventCamera = Camera.main };
        packages[package].OnBeginDrag(data);
        packages[package].OnDrag(data);
        receivers[receiver].OnDrop(data);
        packages[package].OnEndDrag(data);
        // Gives the behaviours a few frames to react before the caller asserts.
        Frames(3);
    }

    private void LoadMailRoom()
    {
        Load("scene012", () =>
        {
            config = SceneKit.Scene<Sc012SceneConfig>(12, null, typeof(Sc012CutScenes));
            SceneKit.Walker(config);
            config.Door01 = SceneKit.Add<Sc012Door01Behaviour>("Door");
            config.Door01.transform.position = new Vector3(-3, 0, 0);
            config.Door01.NextLevel = "scene013";

            var animator = SceneKit.Add<Animator>("Robot");
            animator.transform.position = new Vector3(3, 0, 0);
            animator.defaultState = "idle";
            // The clip fires RaiseTextEvent with "mailing_serve", the event the first test waits
            // on through the cutscene's end.
            animator.SetClip("mailing_serve", SceneKit.ClipSeconds, new AnimationEvent("RaiseTextEvent", "mailing_serve"));
            // Added on the animator's object, which also carries the robot, so the clip's event
            // has a component to receive it.
            animator.gameObject.AddComponent<AnimationEventsBehaviour>();
            var robot = config.Robot = animator.gameObject.AddComponent<Sc012RobotBehaviour>();
            robot.Reputation = SceneKit.Add<ChatReputationBehaviour>("Bar", robot.transform);
            robot.EyesKO = SceneKit.Add<ChatExpressionSwapperBehaviour>("Eyes", robot.transform);

            // One board object is shared as the robot's Backboard and the config's Board.
            var board = robot.Backboard = config.Board = SceneKit.Add<Sc012BoardBehaviour>("Board");
            board.Root = new GameObject("BoardRoot");
            board.DraggedItem = SceneKit.Add<Sc012DraggedItemBehaviour>("DraggedItem");
            board.DraggedItem.Root = board.DraggedItem.gameObject;
            board.DraggedItem.Label = SceneKit.Add<Text>("Label", board.DraggedItem.transform);
            board.Packages = new List<Sc012MailingPackage>();
            board.Receivers = new List<Sc012MailingReceiver>();
            // Runs for ids 1, 2 and 3. Each receiver expects the package from the same pass, and
            // its achievement is offset by id - 1. Id 1 gets SC012_DELIVERED01 and id 3 gets
            // SC012_DELIVERED01 + 2.
            for (int id = 1; 3 >= id; ++id)
            {
                var package = SceneKit.Add<Sc012MailingPackageBehaviour>("Package" + id, board.Root.transform);
                package.TxtBox = SceneKit.Add<Text>("Id", package.transform);
                board.Packages.Add(new Sc012MailingPackage { Id = id, Behaviour = package });
                var receiver = SceneKit.Add<Sc012MailingReceiverBehaviour>("Receiver" + id, board.Root.transform);
                receiver.ImgFace = SceneKit.Add<Image>("Face", receiver.transform);
                board.Receivers.Add(new Sc012MailingReceiver { Behaviour = receiver, PackageExpected = package,
                    Achievement = BabelConsts.ACHIEVEMENTS.SC012_DELIVERED01 + id - 1 });
            }
            // Both projections keep list order, which gives the index-to-id mapping the fields
            // rely on.
            packages = board.Packages.Select(p => p.Behaviour).ToArray();
            receivers = board.Receivers.Select(r => r.Behaviour).ToArray();
        });
    }
}
