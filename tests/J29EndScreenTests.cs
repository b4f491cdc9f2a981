/*
 * Tests scene015: the intro monologue plays after load and completes achievement 20, while the end
 * screen shows RootOff and hides Root. Enqueueing its SHOW action swaps the two roots.
 */
using UnityEngine;
using Xunit;

public class J29EndScreenTests : GameTest
{
    [Fact]
    public void IntroMonologuePlaysThenTheEndScreenShows()
    {
        Sc015EndScreen end = null;
        Load("scene015", () =>
        {
            var config = SceneKit.Scene<Sc015SceneConfig>(15, null, typeof(Sc015CutScenes));
            config.MainCharacter = SceneKit.Walker(config).gameObject.AddComponent<Sc001MainCharacterBehaviour>();
            end = config.EndScreen = SceneKit.Add<Sc015EndScreen>("EndScreen");
            end.Root = new GameObject("Root");
            end.RootOff = new GameObject("RootOff");
        });
        // Two frames give the scene time to start its opening cutscene before the monologue is
        // read.
        Frames(2);

        ReadIntroMonologue();
        Assert.True(Handler.AchievementIsDone(20));
        Assert.False(end.Root.activeSelf);
        Assert.True(end.RootOff.activeSelf);

        // The action goes straight to the handler's queue, with no click or cutscene in between.
        Handler.EnqueueActions(new[] { new ActionParametered(end, end, Sc015EndScreen.ACTIONN_KEY.SHOW) });
        Frames();

        Assert.True(end.Root.activeSelf);
        Assert.False(end.RootOff.activeSelf);
    }
}
