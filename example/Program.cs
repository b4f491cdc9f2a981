using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the first scenes. Builds the start menu and the
/// reception, runs frames, presses Next for each chat page as a player would, and prints each level
/// load, each chat page and the global achievements at the end.
/// </summary>
public static class Program
{
    public const float FrameSeconds = 1f / 30f;
    public const int MaxFrames = 3000;
    public const int IdleFrames = 60;

    public static void Main()
    {
        EngineHost.Reset();
        RegisterScenes();
        EngineHost.LevelLoaded += level => Console.WriteLine("Level loaded: " + level);
        EngineHost.LoadScene("scene000");

        var lastPage = string.Empty;
        var idle = 0;
        for (int frame = 0; MaxFrames > frame && IdleFrames > idle; ++frame)
        {
            EngineHost.Step(FrameSeconds);
            var chat = MainSceneHandler.Instance.Chat;
            var page = string.Join(Environment.NewLine, SceneKit.Page(chat).Select(line => "  " + line));
            idle = "" == page && "scene000" != Application.loadedLevelName ? idle + 1 : 0;
            if ("" != page && page != lastPage)
            {
                Console.WriteLine("Chat:" + Environment.NewLine + page);
                if (chat.ShowNext.activeSelf)
                    chat.Next();
            }
            lastPage = page;
        }

        var done = Enumerable.Range(0, 64).Where(MainSceneHandler.Instance.AchievementIsDone);
        Console.WriteLine("Global achievements: " + string.Join(", ", done));
    }

    public static void RegisterScenes()
    {
        EngineHost.RegisterScene("scene000", () =>
        {
            SceneKit.Camera();
            SceneKit.Config();
            SceneKit.Add<Sc000SceneConfig>("SceneConfig");
            SceneKit.Add<MainSceneHandler>("MainSceneHandler");
            SceneKit.Add<Sc000MainBehaviour>("Menu");
        });
        EngineHost.RegisterScene("scene001", () =>
        {
            var config = SceneKit.Scene<Sc001SceneConfig>(1, "scene002", typeof(Sc001CutScenes));
            var mover = SceneKit.Walker(config);
            config.MainCharacter = mover.gameObject.AddComponent<Sc001MainCharacterBehaviour>();
        });
    }
}
