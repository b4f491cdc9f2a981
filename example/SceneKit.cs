/*
 * Builds the objects a scene needs in code and reads the chat frame back for the host loop.
 * Scene<T> is the main builder: it calls Camera and Config, adds the scene config with its id,
 * next scene and both source language files, adds the cutscenes object when a type is given, then
 * calls Hud and adds the scene handler wired to a new Chat frame. Page is the reverse path: it
 * turns the chat frame's visible bubbles into strings, which Program prints and uses to tell a
 * busy frame from an idle one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of a scene: what a scene file would hold, built in code. Each builder creates
/// the objects and sets their fields before Awake, as the engine does when it loads a scene.
/// </summary>
public static class SceneKit
{
    public const float ClipSeconds = 0.5f;

    public static string DataDir
    {
        get
        {
            // Climbs from the build output folder towards the root and stops at the first folder
            // that holds a "data" subfolder, so the data files are found however deep the build
            // output sits.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (null != dir && !Directory.Exists(Path.Combine(dir.FullName, "data")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "data");
        }
    }

    public static TextAsset Data(string file)
    {
        // Reads the whole file as one text; a missing file makes File.ReadAllText throw.
        return new TextAsset(File.ReadAllText(Path.Combine(DataDir, file)));
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        // Without a parent the object stays at the root of the scene.
        if (null != parent)
            go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The objects every scene shares: camera, game config, scene config, cutscenes, chat frame,
    /// HUD and the scene handler. The source language files give the chat its texts and pinyin.
    /// </summary>
    public static T Scene<T>(int sceneId, string nextScene = null, Type cutscenes = null) where T : SceneConfig
    {
        Camera();
        Config();
        var config = Add<T>("SceneConfig");
        config.SceneId = sceneId;
        config.NextScene = nextScene;
        config.SourceLanguage1 = Data("source_text.txt");
        config.SourceLanguage2 = Data("source_pinyin.txt");
        // This GameObject constructor adds a component of the given type, so cutscenes must be a
        // Component type.
        if (null != cutscenes)
            new GameObject("Cutscenes", cutscenes);
        Hud();
        // Added last, after the HUD exists, with the chat frame already assigned.
        Add<MainSceneHandler>("MainSceneHandler").Chat = Chat();
        return config;
    }

    public static Camera Camera()
    {
        var camera = Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    /// <summary>
    /// A face per character (an inactive template the chat copies) and a sprite per item.
    /// </summary>
    public static GameConfig Config()
    {
        var config = Add<GameConfig>("GameConfig");
        foreach (BabelConsts.CHARACTERS character in Enum.GetValues(typeof(BabelConsts.CHARACTERS)))
        {
            var face = Add<ChatSpeakerFaceBehaviour>("Face" + character, config.transform);
            // Enum.GetNames lists names in value order, so child i stands for the expression whose
            // value is i when the values run 0, 1, 2 and so on, which is the index
            // ChatSpeakerFaceBehaviour.SetExpression switches on.
            face.Expressions = Enum.GetNames(typeof(ChatExpressions))
                .Select(expression => new GameObject(expression)).ToArray();
            foreach (var expression in face.Expressions)
                expression.transform.SetParent(face.transform);
            face.Talking = new GameObject("Talking");
            face.Talking.transform.SetParent(face.transform);
            // Kept inactive so the template itself never shows; ChatSpeakerBehaviour activates the
            // copy it makes.
            face.gameObject.SetActive(false);
            config.Faces.Add(new SpeakerConfig { Character = character, Face = face, Name = character.ToString(), CallFace = new Sprite("call_" + character) });
        }
        foreach (BabelConsts.ITEM item in Enum.GetValues(typeof(BabelConsts.ITEM)))
            config.Items.Add(new GameItem { Id = item, Sprite = new Sprite(item.ToString()) });
        config.IdCar = new Sprite("IdCar");
        config.ImageClipClue = new Sprite("ImageClipClue");
        config.ImagePaperDrawer01 = new Sprite("ImagePaperDrawer01");
        config.ImageCluePackages = new Sprite("ImageCluePackages");
        return config;
    }

    public static ChatFrameBehaviour Chat()
    {
        var chat = Add<ChatFrameBehaviour>("Chat");
        chat.gameObject.AddComponent<RectTransform>();
        chat.TextRoot = Add<RectTransform>("TextRoot", chat.transform);
        // Program checks ShowNext.activeSelf before pressing Next; BtnNext sits under it, so
        // hiding ShowNext hides the button too.
        chat.ShowNext = new GameObject("ShowNext");
        chat.ShowNext.transform.SetParent(chat.transform);
        chat.BtnNext = Add<RectTransform>("BtnNext", chat.ShowNext.transform);
        chat.BackgroundL = Add<RectTransform>("BackgroundL", chat.transform);
        chat.BackgroundR = Add<RectTransform>("BackgroundR", chat.transform);

        // The template bubble is a child of the chat but not of TextRoot, so Page never prints it.
        var text = Add<ChatTextBehaviour>("Text", chat.transform);
        text.gameObject.AddComponent<RectTransform>();
        text.TextLocalized = text.gameObject.AddComponent<TextLocalizedBehaviour>();
        text.TextLocalized.Text = Add<Text>("Line", text.transform);
        text.TextLocalized.Pinyin = Add<Text>("Pinyin", text.transform);
        chat.TextTemplate = text;

        var speaker = Add<ChatSpeakerBehaviour>("Speaker", chat.transform);
        // The speaker is placed to the left of the frame's centre, at x = -300.
        speaker.transform.localPosition = new Vector3(-300, 0, 0);
        speaker.FaceRoot = new GameObject("Face").transform;
        speaker.FaceRoot.SetParent(speaker.transform);
        speaker.Name = Add<Text>("Name", speaker.transform);
        speaker.Reputation = Add<ChatReputationBehaviour>("Reputation", speaker.transform);
        speaker.Reputation.Fill = Add<Image>("Fill", speaker.Reputation.transform);
        chat.SpeakerL = speaker;
        return chat;
    }

    /// <summary>
    /// Inventory button and cells, the "item given" pop-up (its clip ends with the events the game
    /// waits for), the dragged item and the picture pop-up. Registers the inventory cell prefab.
    /// </summary>
    public static BtnInventoryBehaviour Hud()
    {
        var hud = new GameObject("Hud").transform;

        // The cell is built at the root and registered as a resource rather than placed under the
        // HUD, so it serves as the prefab for inventory cells.
        var cell = Add<HudInventoryItemBehaviour>("InventoryItem");
        cell.Image = Add<Image>("Image", cell.transform);
        cell.gameObject.AddComponent<GameItemBehaviour>();
        EngineHost.RegisterResource("prefabs/inventory_item", cell.gameObject);

        var inventory = Add<HudInventoryBehaviour>("Inventory", hud);
        inventory.CellWidth = 80;
        inventory.CellBorder = 5;
        inventory.InventoryRoot = new GameObject("InventoryRoot");
        inventory.InventoryRoot.transform.SetParent(inventory.transform);
        inventory.InventoryParent = new GameObject("Cells").transform;
        inventory.InventoryParent.SetParent(inventory.InventoryRoot.transform);

        var given = Add<Animator>("ItemGiven", hud);
        given.defaultState = "idle";
        // The 0.5-second clip ends with two events in this order. RaiseTextEvent reaches
        // AnimationEventsBehaviour, which raises a text event carrying the clip's name, the
        // argument the game waits on after giving an item.
        given.SetClip(HudItemGivenBehaviour.ANIM_ITEM_GIVE, ClipSeconds,
            new AnimationEvent("AnimationFinished", null),
            new AnimationEvent("RaiseTextEvent", HudItemGivenBehaviour.ANIM_ITEM_GIVE));
        given.gameObject.AddComponent<AnimationEventsBehaviour>();
        var itemGiven = given.gameObject.AddComponent<HudItemGivenBehaviour>();
        itemGiven.ItemImage = Add<Image>("ItemImage", given.transform);

        var button = Add<BtnInventoryBehaviour>("BtnInventory", hud);
        button.Inventory = inventory;
        button.ItemGiven = itemGiven;

        var dragged = Add<HudDraggedItem>("DraggedItem", hud);
        // The typeof argument gives Root a RectTransform as it is created.
        dragged.Root = new GameObject("Root", typeof(RectTransform));
        dragged.Root.transform.SetParent(dragged.transform);
        dragged.Image = Add<Image>("Image", dragged.Root.transform);

        var popup = Add<PopupImageBehaviour>("Popup", hud);
        popup.Root = new GameObject("Root");
        popup.Root.transform.SetParent(popup.transform);
        popup.Image = Add<Image>("Image", popup.Root.transform);
        return button;
    }

    /// <summary>
    /// A floor with its bounds and a walking character on it; the scene config's Mover is this one.
    /// </summary>
    public static CharacterMoverBehaviour Walker(SceneConfig config, string name = "Jeremy")
    {
        var floor = Add<FloorBehaviour>("Floor");
        floor.FloorBounds = floor.gameObject.AddComponent<BoxCollider2D>();
        // The walkable area is 20 by 4 units, centred on the floor object.
        floor.FloorBounds.size = new Vector2(20, 4);
        // The walker is its own root object, not a child of the floor.
        floor.Mover = Add<CharacterMoverBehaviour>(name);
        config.Floor = floor;
        return floor.Mover;
    }

    /// <summary>
    /// What the chat frame shows: the shown texts from top to bottom, with their pinyin lines.
    /// </summary>
    public static List<string> Page(ChatFrameBehaviour chat)
    {
        var lines = new List<string>();
        // An empty page, from a missing or hidden chat, is what Program counts as an idle frame
        // once the start menu is gone.
        if (null == chat || !chat.gameObject.activeInHierarchy)
            return lines;
        // GetComponentsInChildren skips inactive bubbles by default. Sorting by descending local y
        // puts the topmost bubble first.
        foreach (var text in chat.TextRoot.GetComponentsInChildren<ChatTextBehaviour>()
            .OrderByDescending(text => text.transform.localPosition.y))
        {
            var localized = text.TextLocalized;
            // The pinyin object is active only when TextLocalizedBehaviour got non-empty pinyin.
            // Text "A" with pinyin "a" gives "A (a)", and text alone gives just the text.
            lines.Add(localized.Pinyin.gameObject.activeSelf
                ? localized.Text.text + " (" + localized.Pinyin.text + ")"
                : localized.Text.text);
        }
        return lines;
    }
}
