/*
 * Exercises the scene-four office through its saved achievements and clicks. LoadOffice writes the
 * global and scene achievement masks to PlayerPrefs, builds the walker, drawers, trash, door, end
 * screen and an inactive phone call, and keeps the pieces in fields for the tests to read. The
 * call tests vary the global mask, while the object tests click items and wait on inventory, scene
 * achievements, dialogue pages and level loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J19OfficeTests : GameTest
{
    private Sc004SceneConfig config;
    private CurrentCallBehaviour call;
    private GameObject gown;
    private Sc015EndScreen endScreen;

    /// <summary>
    /// Both masks are decimal strings of a long bit set, e.g. 1L &lt;&lt; 5 is saved as "32"; they
    /// are written before Load so the scene is built from them.
    /// </summary>
    private void LoadOffice(string savedGlobal = "0", string savedScene = "0")
    {
        PlayerPrefs.SetString("babels_0_achievement", savedGlobal);
        PlayerPrefs.SetString("babels_4_achievement", savedScene);
        Load("scene004", () =>
        {
            config = SceneKit.Scene<Sc004SceneConfig>(4, null, typeof(Sc004CutScenes));
            config.MainCharacter = SceneKit.Walker(config).gameObject.AddComponent<Sc004MainCharacterBehaviour>();
            config.Florence = SceneKit.Add<Sc004FlorenceBehaviour>("Florence");
            // The back drawer sits at x = 3, which is where the refusal theory expects the walker
            // to stop.
            config.Drawer01 = Place<Sc004Drawer01Behaviour>("Drawer01", 1);
            config.Drawer02 = Place<Sc004Drawer02Behaviour>("Drawer02", 2);
            config.DrawerBack = Place<Sc004DrawerBackBehaviour>("DrawerBack", 3);
            config.DrawerBack.NextLevel = "scene005";
            config.TrashCan = Place<Sc004TrashBehaviour>("Trash", -1);
            gown = config.TrashCan.Gown = new GameObject("Gown");
            config.DoorLeft = Place<Sc004DoorLeftBehaviour>("DoorLeft", -2);
            endScreen = config.DoorLeft.EndScreen = SceneKit.Add<Sc015EndScreen>("EndScreen");
            endScreen.Root = new GameObject("EndRoot");
            endScreen.RootOff = new GameObject("EndRootOff");

            var phone = SceneKit.Add<CallBehaviour>("Phone");
            call = phone.CurrentCall = SceneKit.Add<CurrentCallBehaviour>("CurrentCall");
            call.ImgCaller = SceneKit.Add<Image>("Caller", call.transform);
            // The call starts inactive, so its activeSelf shows whether the loaded achievements
            // made the phone ring.
            call.gameObject.SetActive(false);
        });
    }

    [Fact]
    public void FirstCallRingsOnceUnlockedAndItsTalkMarksItDone()
    {
        // Only the GET_FIRST_CALL bit is set, shifted by its enum value.
        LoadOffice(savedGlobal: (1L << (int)BabelConsts.ACHIEVEMENTS.GET_FIRST_CALL).ToString());

        Assert.True(call.gameObject.activeSelf);
        Assert.Equal("call_Onega", call.ImgCaller.sprite.name);

        call.PickUp();
        Frames(3);
        // Ten lines, 01_MAI_002 to 01_MAI_011, each appear alone on a page and are passed with
        // Next; the empty page afterwards marks the end of the talk.
        foreach (var line in new[] { "002", "003", "004", "005", "006", "007", "008", "009", "010", "011" })
        {
            Assert.Equal(new[] { "01_MAI_" + line }, Page());
            Next();
        }

        Assert.Empty(Page());
        Assert.True(Handler.AchievementIsDone((int)BabelConsts.ACHIEVEMENTS.CALL_FIRST_IS_DONE));
    }

    [Theory]
    [InlineData(0L)]
    [InlineData((1L << 4) | (1L << 19))]
    public void FirstCallStaysSilentWhenLockedOrDone(long savedGlobal)
    {
        LoadOffice(savedGlobal.ToString());
        Frames(3);

        Assert.False(call.gameObject.activeSelf);
    }

    [Fact]
    public void TrashDoorAndDrawersGiveTheirItemsThenTheBackDrawerLeads()
    {
        LoadOffice();

        Click(config.TrashCan);
        RunUntil(() => Handler.Persistent.Owned(BabelConsts.ITEM.MEDICAL_ROBE));
        Assert.False(gown.activeSelf);
        Assert.True(Handler.SceneAchievementIsDone(8));

        Assert.False(endScreen.Root.activeSelf);
        Click(config.DoorLeft);
        RunUntil(() => endScreen.Root.activeSelf);
        Assert.False(endScreen.RootOff.activeSelf);

        Click(config.Drawer01);
        RunUntil(() => Handler.Persistent.Owned(BabelConsts.ITEM.PAPER_DRAWER01));
        Assert.True(Handler.SceneAchievementIsDone(5));
        Assert.Empty(Page());

        Click(config.Drawer02);
        RunUntil(() => Handler.Persistent.Owned(BabelConsts.ITEM.SANDWICH_TASTELESS));
        Assert.True(Handler.SceneAchievementIsDone(6));
        Assert.False(config.Drawer01.gameObject.activeSelf || config.Drawer02.gameObject.activeSelf);

        Frames(3);
        Assert.Equal(new[] { "01_MAI_013" }, Page());
        Next();
        Assert.Empty(Page());

        Click(config.DrawerBack);
        RunUntil(() => "scene005" == Application.loadedLevelName);
    }

    [Theory]
    [InlineData(0L)]
    [InlineData(1L << 5)]
    [InlineData(1L << 6)]
    public void BackDrawerRefusesBeforeBothDrawersAreEmptied(long savedScene)
    {
        LoadOffice(savedScene: savedScene.ToString());

        Click(config.DrawerBack);
        Frames(60);

        // After 60 frames the walker stands at the back drawer's x and the level is still
        // scene004.
        Assert.Equal(3f, config.Mover.transform.position.x);
        Assert.Equal("scene004", Application.loadedLevelName);
    }
}
