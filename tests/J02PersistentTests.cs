/*
 * Tests how the handler's Persistent store saves inventory items and achievements. Actions built
 * from PersistentParameters go through the handler's queue, and a listener records every event as
 * its key followed by scene/achievement or the event data. Saved values are checked again after a
 * level load and after a full engine reset. Build loads scene005 with a config for scene 5 and
 * registers the listener, and every test starts from it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static BabelConsts.ITEM;
using static PersistentParameters.PersistentAction;

public class J02PersistentTests : GameTest
{
    private class Listener : ISceneEventHandler
    {
        public readonly List<string> Heard = new List<string>();

        public void HandleEvent(SceneEvent e)
        {
            var achievement = e.EventData as AchievementEventData;
            // Achievement events read as "key scene/index", such as "_inventory_achievement_ 5/7".
            // Any other event appends its data by string concatenation, such as "_event_add_item_
            // CLIP".
            Heard.Add(e.Key + " " + (null != achievement ? achievement.Scene + "/" + achievement.Achievement : e.EventData));
        }
    }

    private static Listener Build()
    {
        Load("scene005", () => SceneKit.Scene<Sc000SceneConfig>(5));
        var listener = new Listener();
        Handler.AddEventHandler(listener);
        return listener;
    }

    private static ActionParametered Do(PersistentParameters.PersistentAction action, BabelConsts.ITEM item)
    {
        return new ActionParametered(null, Handler.Persistent, new PersistentParameters(action, item));
    }

    [Fact]
    public void ItemsAndAchievementsAreSavedThroughLevelLoadsAndRestarts()
    {
        var listener = Build();
        // After five frames both items are owned, but CLIP's removal has not run yet because the
        // AddAndWait step holds the queue. Per the expected events, the "item_give" chat text
        // comes before the removal, and RunUntil waits for that removal.
        Handler.EnqueueActions(new[] { Do(Add, CLIP), Do(AddAndWait, SANDWICH_TASTELESS), Do(Remove, CLIP) });
        Frames(5);
        Assert.True(Handler.Persistent.Owned(SANDWICH_TASTELESS));
        Assert.True(Handler.Persistent.Owned(CLIP));
        RunUntil(() => !Handler.Persistent.Owned(CLIP));
        // The plain setter stores into scene 0 ("0/3"), while the scene setter stores into the
        // loaded scene 5 ("5/7").
        Handler.AchievementSetDone(3);
        Handler.SceneAchievementSetDone(7);
        Frames();
        Assert.Equal(new[] { "_event_add_item_ CLIP", "_event_add_item_ SANDWICH_TASTELESS",
            "_event_chat_text_ item_give", "_event_remove_item_ CLIP",
            "_inventory_achievement_ 0/3", "_inventory_achievement_ 5/7" }, listener.Heard);

        Application.LoadLevel("scene005");
        Frames();
        AssertSaved();
        EngineHost.Reset();
        Build();
        AssertSaved();
    }

    private static void AssertSaved()
    {
        Assert.Equal(new[] { SANDWICH_TASTELESS }, Handler.Persistent.Inventory);
        Assert.True(Handler.AchievementIsDone(3));
        // The global and per-scene achievement stores stay apart: 3 is done only globally and 7
        // only in the scene.
        Assert.False(Handler.SceneAchievementIsDone(3));
        Assert.True(Handler.SceneAchievementIsDone(7));
        Assert.False(Handler.AchievementIsDone(7));
    }

    [Fact]
    public void OwnedItemIsRefusedAndWaitingForItFinishesAtOnce()
    {
        var listener = Build();
        Assert.True(Handler.Persistent.Add(CLIP));
        Assert.False(Handler.Persistent.Add(CLIP));
        Assert.False(Handler.Persistent.Remove(PAPER_WET));
        // Run directly, with no queue, on an item already owned. The queued AddAndWait of CLIP
        // finishes at once without a new add event, so achievement 12 is reached within three
        // frames.
        Do(AddAndWait, CLIP).DoIt();
        Handler.EnqueueActions(new[] { Do(AddAndWait, CLIP), new ActionParametered(null, Handler.SceneConfig, 12) });
        Frames(3);
        Assert.Equal(new[] { "_event_add_item_ CLIP", "_inventory_achievement_ 0/12" }, listener.Heard);
        // The saved inventory is the owned items' enum numbers as text, here CLIP's alone.
        Assert.Equal(((int)CLIP).ToString(), PlayerPrefs.GetString("babels_inventory", null));
    }

    /// <summary>
    /// Each scene's achievements are bits of one 64-bit long saved as its decimal text. Index 0
    /// gives 1, and index 10 gives 2^10 = 1024. Index 63 is the sign bit, giving long.MinValue.
    /// </summary>
    [Theory]
    [InlineData(0, 0, "1")]
    [InlineData(5, 10, "1024")]
    [InlineData(5, 63, "-9223372036854775808")]
    public void AchievementsAreBitsOfTheirScenesSavedLong(int scene, int index, string saved)
    {
        Build();
        var persistent = Handler.Persistent;
        // The neighbouring index wraps at 64, so for 63 it is 0. Setting and then clearing it must
        // leave only the tested bit in the saved value.
        var other = (index + 1) % 64;
        persistent.AchievementSetDone(scene, index);
        persistent.AchievementSetDone(scene, other);
        persistent.AchievementSetUndone(scene, other);
        Assert.Equal(saved, PlayerPrefs.GetString("babels_" + scene + "_achievement", null));
        Assert.True(persistent.AchievementIsDone(scene, index));
        Assert.False(persistent.AchievementIsDone(scene, other));
        // A different scene reads its own key, so the same index there is still undone.
        Assert.False(persistent.AchievementIsDone(scene + 1, index));
    }
}
