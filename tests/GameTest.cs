using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine with its saves in a temporary file, runs frames of a fixed
/// length, and fails when game code threw or logged an error on the way.
/// </summary>
public abstract class GameTest : IDisposable
{
    public const float Dt = 1f / 30f;

    protected readonly List<string> Errors = new List<string>();
    protected readonly List<string> Logs = new List<string>();
    private readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS_PATH", prefs);
        EngineHost.Reset();
        Application.logMessageReceived += OnLog;
    }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        File.Delete(prefs);
        Assert.Empty(Errors);
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        Logs.Add(condition);
        if (LogType.Error == type || LogType.Exception == type)
            Errors.Add(condition + Environment.NewLine + stackTrace);
    }

    protected static MainSceneHandler Handler { get { return MainSceneHandler.Instance; } }

    protected static ChatFrameBehaviour Chat { get { return MainSceneHandler.Instance.Chat; } }

    protected static void Frames(int count = 1)
    {
        EngineHost.Run(count, Dt);
    }

    protected static void Load(string scene, Action build)
    {
        EngineHost.RegisterScene(scene, build);
        EngineHost.LoadScene(scene);
        Frames();
    }

    /// <summary>
    /// What a player reads in the chat frame now, one entry per text.
    /// </summary>
    protected static List<string> Page()
    {
        return SceneKit.Page(Chat);
    }

    /// <summary>
    /// Presses the chat's Next button and lets the frames run until the next step shows.
    /// </summary>
    protected static void Next(int frames = 3)
    {
        Chat.Next();
        Frames(frames);
    }

    /// <summary>
    /// Runs frames until the condition holds; fails when it still doesn't after maxFrames.
    /// </summary>
    protected static void RunUntil(Func<bool> done, int maxFrames = 900)
    {
        for (int frame = 0; maxFrames > frame && !done(); ++frame)
            Frames();
        Assert.True(done(), "still not done after " + maxFrames + " frames");
    }

    /// <summary>
    /// Clicks the chat text that reads exactly this, as a player picks an answer.
    /// </summary>
    protected static void Pick(string text, int frames = 3)
    {
        Click(Chat.TextRoot.GetComponentsInChildren<ChatTextBehaviour>().First(choice => text == choice.TextLocalized.Text.text));
        Frames(frames);
    }

    protected static Vector2 ToScreen(Vector3 world)
    {
        var camera = Camera.main;
        var scale = camera.pixelHeight / (2 * camera.orthographicSize);
        return new Vector2((world.x - camera.transform.position.x) * scale + camera.pixelWidth / 2f,
            (world.y - camera.transform.position.y) * scale + camera.pixelHeight / 2f);
    }

    /// <summary>
    /// Opens the inventory when it is closed and drags the item's cell past the threshold onto that
    /// world position, where the drop names the tagged collider under it.
    /// </summary>
    protected static void DropItem(BabelConsts.ITEM item, Vector3 world)
    {
        var button = UnityEngine.Object.FindObjectOfType<BtnInventoryBehaviour>();
        if (!button.Inventory.IsShown)
            Click(button);
        var cell = button.Inventory.InventoryParent.GetComponentsInChildren<HudInventoryItemBehaviour>().First(c => item == c.Item.Id);
        var data = new PointerEventData { position = ToScreen(world), delta = new Vector2(0, 100), dragging = true, enterEventCamera = Camera.main };
        cell.OnBeginDrag(data);
        cell.OnDrag(data);
        Frames();
        cell.OnEndDrag(data);
        Frames();
    }

    /// <summary>
    /// A scene object of its own, standing at x on the floor's line.
    /// </summary>
    protected static T Place<T>(string name, float x) where T : Component
    {
        var component = SceneKit.Add<T>(name);
        component.transform.position = new Vector3(x, 0, 0);
        return component;
    }

    /// <summary>
    /// The reception's intro monologue as the language files give it, read page by page with Next
    /// until the chat closes.
    /// </summary>
    protected static void ReadIntroMonologue()
    {
        foreach (var page in new[] { "这是哪里？ (Zhè shì nǎ lǐ?)", "我在等谁？ (Wǒ zài děng shéi?)", "我去问一问。 (Wǒ qù wèn yī wèn.)" })
        {
            Assert.Equal(new[] { page }, Page());
            Next();
        }
        Assert.Empty(Page());
    }

    protected static void Click(Component target, Vector2 position = default(Vector2))
    {
        var data = new PointerEventData { position = position, enterEventCamera = Camera.main };
        foreach (var handler in target.GetComponentsInChildren<IPointerClickHandler>())
            if (((Component)handler).gameObject == target.gameObject)
                handler.OnPointerClick(data);
    }
}
