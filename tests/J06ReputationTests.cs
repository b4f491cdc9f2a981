/*
 * Tests a speaker's reputation bar: SetProgress sets the fill at once, while queued actions show
 * the bar and set its progress. A progress of -0.5 is kept as given while the fill is clamped to
 * 0.
 */
using UnityEngine;
using Xunit;

public class J06ReputationTests : GameTest
{
    [Fact]
    public void ReputationBarIsSetAtOnceOrByActionsAndShownOrHidden()
    {
        Load("scene001", () => SceneKit.Scene<Sc000SceneConfig>(1));
        Chat.Show(new ChatFrameShowParameters(BabelConsts.CHARACTERS.Receptionist));
        var bar = Chat.SpeakerL.Reputation;
        var animator = bar.gameObject.AddComponent<Animator>();
        Assert.False(bar.gameObject.activeSelf);
        bar.SetProgress(0.4f);
        Assert.Equal(0.4f, bar.Fill.fillAmount);

        Handler.EnqueueActions(new[] { bar.ShowAnimatorAction(), bar.SetProgressAction(-0.5f), new ActionParametered(null, Handler.SceneConfig, 1) });
        Assert.True(bar.gameObject.activeSelf);
        // The show action takes effect on enqueue, putting the added Animator in the show state.
        Assert.Equal(ChatReputationBehaviour.ANIM_SHOW, animator.CurrentState);
        Frames(3);
        Assert.Equal(-0.5f, bar.Progress);
        Assert.Equal(0f, bar.Fill.fillAmount);
        Assert.True(Handler.AchievementIsDone(1));
        bar.UpdateShown(false);
        Assert.False(bar.gameObject.activeSelf);
    }
}
