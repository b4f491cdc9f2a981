/*
 * Tests the scene013 traveller, a duration-based mover given three target points, each with its
 * own wait. One test counts the frames spent exactly on each point and expects scene014 to load
 * afterwards. The other stops the route by enqueueing an empty action list and checks the
 * traveller then stays still.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J27TravellerTests : GameTest
{
    private readonly Vector3[] points = { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(2, 2, 0) };
    /// <summary>
    /// Seconds to wait on each point, matched to points by index.
    /// </summary>
    private readonly float[] delays = { 0.5f, 1f, 0.2f };

    private Sc013Traveller LoadRoute()
    {
        Sc013Traveller traveller = null;
        Load("scene013", () =>
        {
            var config = SceneKit.Scene<Sc013SceneConfig>(13, "scene014", typeof(Sc013CutScenes));
            var mover = SceneKit.Add<TweenerByDurationMove>("Traveller");
            // Starts away from every route point, so no stay is counted before the first arrival.
            mover.transform.position = new Vector3(-5, 0, 0);
            traveller = config.Traveller = mover.gameObject.AddComponent<Sc013Traveller>();
            traveller.Mover = mover;
            traveller.TravellerPoints = points.Select((point, i) =>
            {
                var target = new GameObject("Point" + i).transform;
                target.position = point;
                return new Sc013TravellerPoint { Target = target, DelayOnTarget = delays[i] };
            }).ToList();
        });
        return traveller;
    }

    [Fact]
    public void TravellerWaitsAtEachPointThenLoadsNextScene()
    {
        var traveller = LoadRoute();

        // Frames spent standing on each point, until the next scene loads.
        var stays = new int[points.Length];
        RunUntil(() =>
        {
            if ("scene013" != Application.loadedLevelName)
                return true;
            for (int i = 0; points.Length > i; ++i)
                stays[i] += points[i] == traveller.transform.position ? 1 : 0;
            return false;
        });

        Assert.Equal("scene014", Application.loadedLevelName);
        for (int i = 0; points.Length > i; ++i)
            Assert.InRange(stays[i], delays[i] / Dt - 2, delays[i] / Dt + 2);
    }

    [Fact]
    public void StoppedTravellerStaysWhereItWasStopped()
    {
        var traveller = LoadRoute();
        RunUntil(() => points[0] != traveller.transform.position);

        // A new action list, as a walk order gives, stops the running cutscene.
        Handler.EnqueueActions(new ActionParametered[0]);
        // Captured straight after the enqueue, so any later movement would show as a difference
        // after the 90 frames.
        var stoppedAt = traveller.transform.position;
        Frames(90);

        Assert.Equal(stoppedAt, traveller.transform.position);
        Assert.Equal("scene013", Application.loadedLevelName);
    }
}
