/*
 * Builds scene000 with a start menu whose Hack flag is set and uses it to grant the scanner, the
 * maintenance and the boxes. It then resets the engine and builds the menu again, checking that
 * the grants survived in the saves. Finally it checks that the menu's Reset wipes them for the
 * next start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J01StartMenuTests : GameTest
{
    private static Sc000MainBehaviour Menu()
    {
        Sc000MainBehaviour menu = null;
        Load("scene000", () =>
        {
            SceneKit.Scene<Sc000SceneConfig>(0);
            menu = SceneKit.Add<Sc000MainBehaviour>("Menu");
            menu.Hack = true;
        });
        return menu;
    }

    [Fact]
    public void HackKeepsTheMenuForTheGrantsAndResetWipesTheSaves()
    {
        // The six box items are consecutive enum values from MAIL_PACKAGE_1, so the expected
        // inventory is exactly those six in this order.
        var boxes = Enumerable.Range(0, 6).Select(i => BabelConsts.ITEM.MAIL_PACKAGE_1 + i).ToArray();
        var menu = Menu();
        Frames(3);
        Assert.Equal("scene000", Application.loadedLevelName);

        menu.GrantScanner();
        menu.GrantMaintenance();
        menu.GrantBoxes();
        EngineHost.Reset();
        menu = Menu();
        Assert.True(Handler.AchievementIsDone(9));
        Assert.True(Handler.AchievementIsDone(4));
        Assert.Equal(boxes, Handler.Persistent.Inventory);

        menu.Reset();
        EngineHost.Reset();
        Menu();
        Assert.False(Handler.AchievementIsDone(9));
        Assert.False(Handler.AchievementIsDone(4));
        Assert.Empty(Handler.Persistent.Inventory);
    }
}
