/*
 * Checks the corridor doors of scenes six and seven and the scene-six sign. The door theory saves
 * either the LABEL_DOOR_2 bit or nothing, then builds the matching scene with a door two units
 * from the origin that leads to scene010. It clicks that door through a delegate captured inside
 * the load callback. A locked door keeps the level and leaves the walker at the door's x; the sign
 * test clicks the sign and waits until its item is owned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class J21CorridorTests : GameTest
{
    private const BabelConsts.ACHIEVEMENTS Key = BabelConsts.ACHIEVEMENTS.LABEL_DOOR_2;

    [Theory]
    [InlineData(6, true)]
    [InlineData(6, false)]
    [InlineData(7, true)]
    [InlineData(7, false)]
    public void DoorLoadsNextLevelOnlyWhenUnlocked(int scene, bool unlocked)
    {
        PlayerPrefs.SetString("babels_0_achievement", unlocked ? (1L << (int)Key).ToString() : "0");
        // The delegate is assigned inside the load callback, where the door exists, and is invoked
        // only after Load returns.
        System.Action click = null;
        Load("scene00" + scene, () =>
        {
            if (6 == scene)
            {
                SceneKit.Walker(SceneKit.Scene<Sc006SceneConfig>(6, null, typeof(Sc006CutScenes)));
                var door = SceneKit.Add<Sc006CorridorDoorBehaviour>("Door");
                door.transform.position = new Vector3(2, 0, 0);
                door.UnlockNeeded = true;
                door.UnlockAchievement = Key;
                door.NextLevel = "scene010";
                click = () => door.OnClick(new PointerEventData());
            }
            else
            {
                SceneKit.Walker(SceneKit.Scene<Sc007SceneConfig>(7, null, typeof(Sc007CutScenes)));
                var door = SceneKit.Add<Sc007CorridorDoorBehaviour>("Door");
                door.transform.position = new Vector3(2, 0, 0);
                door.UnlockNeeded = true;
                door.UnlockAchievement = Key;
                door.NextLevel = "scene010";
                click = () => door.OnClick(new PointerEventData());
            }
        });

        click();
        Frames(30);

        Assert.Equal(unlocked ? "scene010" : "scene00" + scene, Application.loadedLevelName);
        // A refused click still walks the mover to the door's x of 2.
        if (!unlocked)
            Assert.Equal(2f, Handler.SceneConfig.Mover.transform.position.x);
    }

    [Fact]
    public void SignGivesItsItemAndIsGone()
    {
        Sc006SignBehaviour sign = null;
        Load("scene006", () =>
        {
            var config = SceneKit.Scene<Sc006SceneConfig>(6, null, typeof(Sc006CutScenes));
            SceneKit.Walker(config);
            sign = config.Sign = SceneKit.Add<Sc006SignBehaviour>("Sign");
            sign.transform.position = new Vector3(-2, 0, 0);
        });

        Click(sign);
        RunUntil(() => Handler.Persistent.Owned(BabelConsts.ITEM.SIGN_DOOR2));

        Assert.False(sign.gameObject.activeSelf);
        // The scene achievement index comes from the SIGN_DOOR2 enum value.
        Assert.True(Handler.SceneAchievementIsDone((int)BabelConsts.ACHIEVEMENTS.SIGN_DOOR2));
    }
}
