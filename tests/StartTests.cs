/*
 * Starting scene000 with a saved global achievement value of "0" resumes at scene001, and with
 * "16" at scene004.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Theory]
    [InlineData("0", "scene001")]
    [InlineData("16", "scene004")]
    public void StartMenuResumesAtTheLevelTheSavesReached(string savedGlobalAchievements, string expected)
    {
        PlayerPrefs.SetString("babels_0_achievement", savedGlobalAchievements);
        // Scenes are registered before scene000 is loaded.
        Program.RegisterScenes();

        EngineHost.LoadScene("scene000");
        Frames();

        Assert.Equal(expected, Application.loadedLevelName);
    }
}
