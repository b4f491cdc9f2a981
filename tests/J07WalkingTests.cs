/*
 * Tests walking. A floor click at world (30, 9) makes the mover walk to the clamped point (10, 2).
 * A mover step with a target walks to its Destination and holds the queue, so the next step's
 * achievement waits until arrival.
 */
using UnityEngine;
using Xunit;

public class J07WalkingTests : GameTest
{
    [Fact]
    public void FloorClickWalksToTheClampedPointAndCutsceneStepsWalkToTheirTarget()
    {
        CharacterMoverBehaviour mover = null;
        Load("scene001", () => mover = SceneKit.Walker(SceneKit.Scene<Sc000SceneConfig>(1)));
        Click(Handler.SceneConfig.Floor, ToScreen(new Vector3(30, 9, 0)));
        Frames(30);
        Assert.True(mover.IsWalking);
        RunUntil(() => !mover.IsWalking);
        Assert.Equal(new Vector3(10, 2, 0), mover.transform.position);

        var door = SceneKit.Add<MoverTargetBehaviour>("Door");
        door.Destination = new GameObject("Spot").transform;
        door.Destination.position = new Vector3(-4, -1, 0);
        Handler.EnqueueActions(new[] { new ActionParametered(null, mover, door), new ActionParametered(null, Handler.SceneConfig, 1) });
        Frames(30);
        Assert.False(Handler.AchievementIsDone(1));
        RunUntil(() => Handler.AchievementIsDone(1));
        Assert.Equal(new Vector3(-4, -1, 0), mover.transform.position);
    }
}
