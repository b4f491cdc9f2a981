using System.Linq;
using UnityEngine;
using Xunit;

public class J27TravellerTests : GameTest
{
    [Fact]
    public void TravellerWaitsAtEachPointThenLoadsNextScene()
    {
        var points = new[] { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(2, 2, 0) };
        var delays = new[] { 0.5f, 1f, 0.2f };
        Sc013Traveller traveller = null;
        Load("scene013", () =>
        {
            var config = SceneKit.Scene<Sc013SceneConfig>(13, "scene014", typeof(Sc013CutScenes));
            var mover = SceneKit.Add<TweenerByDurationMove>("Traveller");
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
}
