/*
 * Tests the scene016 loading screen, whose loader targets scene004 and whose bar image follows its
 * progress. One test checks that the bar stays empty during the delay, is part-filled midway and
 * reaches full before scene004 shows. The theory counts the frames until scene004 loads and
 * expects delay + minimum + extra seconds' worth.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J30LoadingScreenTests : GameTest
{
    private Image bar;

    private void LoadScreen(float delay, float minSeconds = 2, float extraTime = 1)
    {
        Load("scene016", () =>
        {
            var loader = SceneKit.Add<Sc016Loader>("Loader");
            loader.Secene = "scene004";
            loader.Delay = delay;
            loader.MinSecondsLoading = minSeconds;
            loader.ExtraTime = extraTime;
            var loadingBar = SceneKit.Add<Sc016LoadingBar>("LoadingBar");
            loadingBar.Loader = loader;
            bar = loadingBar.ImgBar = SceneKit.Add<Image>("Bar", loadingBar.transform);
        });
    }

    [Fact]
    public void BarFillsWhileTheLevelLoadsThenTheLevelShows()
    {
        LoadScreen(0.5f);
        Frames(10);
        // With a 0.5 s delay, the bar is still empty after the first ten frames.
        Assert.Equal(0, bar.fillAmount);

        Frames(40);
        Assert.InRange(bar.fillAmount, 0.3f, 0.7f);

        RunUntil(() => 1 == bar.fillAmount);
        // A full bar does not switch scenes by itself; the level shows later.
        Assert.Equal("scene016", Application.loadedLevelName);
        RunUntil(() => "scene004" == Application.loadedLevelName);
    }

    [Theory]
    [InlineData(0f, 2f, 1f)]
    [InlineData(0.5f, 1f, 2f)]
    [InlineData(0f, 0f, 1f)]
    [InlineData(0.5f, 1f, 0f)]
    public void LevelActivatesOnlyOnceDelayMinimumAndExtraTimeHavePassed(float delay, float minSeconds, float extraTime)
    {
        LoadScreen(delay, minSeconds, extraTime);
        int frames = 1;
        // Capped at 300 frames, so a loader that never finishes fails the assertion instead of
        // looping forever.
        for (; 300 > frames && "scene016" == Application.loadedLevelName; ++frames)
            Frames();

        Assert.Equal("scene004", Application.loadedLevelName);
        // For example, (0.5, 1, 2) sums to 3.5 s, allowing 3.5 / Dt frames, from one frame early
        // to three frames late.
        Assert.InRange(frames, (delay + minSeconds + extraTime) / Dt - 1, (delay + minSeconds + extraTime) / Dt + 3);
    }
}
