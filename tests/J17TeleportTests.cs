/*
 * Drives the scene-two teleport panel end to end: the scene is built by hand, the platform is
 * clicked until the panel root is active, and each code is entered one key click at a time. Type
 * finds keys by their Value among the keyboard's children. Code and PanelColor read back the slot
 * texts and the state image, so the assertions see only what the panel displays. Each theory case
 * types four characters, checks the undecided yellow state, then types the fifth and checks the
 * verdict and its colour.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J17TeleportTests : GameTest
{
    private Sc002PlatformBehaviour platform;
    private Sc002InputBehaviour input;
    private Sc002KeyboardBehaviour keyboard;

    private void LoadScene()
    {
        Load("scene002", () =>
        {
            var config = SceneKit.Scene<Sc002SceneConfig>(2, "scene003", typeof(Sc002CutScenes));
            SceneKit.Walker(config);
            platform = config.Platform = SceneKit.Add<Sc002PlatformBehaviour>("Platform");
            // The platform is placed two units from the origin, and the test waits for the panel
            // root rather than for a fixed number of frames.
            platform.transform.position = new Vector3(2, 0, 0);
            var panel = platform.Panel = SceneKit.Add<Sc002TeletransportPanelBehaviour>("Panel");
            panel.Root = new GameObject("Root");
            panel.Root.transform.SetParent(panel.transform);
            var state = SceneKit.Add<Sc002PanelStateBehaviour>("State", panel.Root.transform);
            state.gameObject.AddComponent<Image>();
            input = SceneKit.Add<Sc002InputBehaviour>("Input", panel.Root.transform);
            input.PanelState = state;
            // Five Text slots sit under the input, and Code joins them in child order, so a
            // half-typed code reads with a trailing blank, e.g. "5MEI" followed by " ".
            for (int i = 0; 5 > i; i++)
                SceneKit.Add<Text>("Slot" + i, input.transform);
            keyboard = SceneKit.Add<Sc002KeyboardBehaviour>("Keyboard", panel.Root.transform);
            keyboard.Input = input;
            // There are thirty-six keys, each with a Label Text; Type matches characters against
            // each key's Value, so a character that no key carries makes First throw.
            for (int i = 0; 36 > i; i++)
            {
                var key = SceneKit.Add<Sc002KeyBehaviour>("Key" + i, keyboard.transform);
                key.Text = SceneKit.Add<Text>("Label", key.transform);
            }
        });
    }

    private void Type(string keys)
    {
        foreach (var key in keys)
            Click(keyboard.GetComponentsInChildren<Sc002KeyBehaviour>().First(k => key == k.Value));
        Frames();
    }

    private string Code { get { return string.Concat(input.GetComponentsInChildren<Text>().Select(t => t.text)); } }

    private Color PanelColor { get { return input.PanelState.GetComponent<Image>().color; } }

    [Theory]
    [InlineData("5MEIR", Sc002PanelStateBehaviour.PanelState.OK)]
    [InlineData("5MEIX", Sc002PanelStateBehaviour.PanelState.WRONG)]
    public void PlatformShowsThePanelAndAFullCodeIsChecked(string code, Sc002PanelStateBehaviour.PanelState expected)
    {
        LoadScene();

        Click(platform);
        RunUntil(() => platform.Panel.Root.activeSelf);
        Type(code.Substring(0, 4));

        // After four characters the state is still UNKNOWN and the image yellow, so the verdict
        // waits for the fifth slot.
        Assert.Equal(code.Substring(0, 4) + " ", Code);
        Assert.Equal(Sc002PanelStateBehaviour.PanelState.UNKNOWN, input.PanelState.State);
        Assert.Equal(Color.yellow, PanelColor);

        Type(code.Substring(4));

        Assert.Equal(code, Code);
        Assert.Equal(expected, input.PanelState.State);
        Assert.Equal(Sc002PanelStateBehaviour.PanelState.OK == expected ? Color.green : Color.red, PanelColor);
        // Sc002CutScenes has no success cutscene for the panel, so the request is only logged.
        Assert.Equal(Sc002PanelStateBehaviour.PanelState.OK == expected, Logs.Contains("CutsceneNode not found: csc_001_009"));
    }
}
