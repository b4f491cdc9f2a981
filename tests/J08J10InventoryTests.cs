/*
 * Drives the HUD inventory in a loaded scene001. Saved items seed the inventory, and the inventory
 * button opens a row of cells. Clicks, popups and drags on those cells are checked against item
 * ownership and the scene events the recorder collects. LoadScene must run first in every test: it
 * saves the items, builds the door label, finds the button and registers the recorder that later
 * assertions read. Drag opens the inventory itself before looking up a cell, and its drops are
 * judged against the door label tagged SIGN_DOOR2 at x = 3.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using ITEM = BabelConsts.ITEM;

public class J08J10InventoryTests : GameTest
{
    /// <summary>
    /// Keeps every scene event it is handed, in arrival order, so tests can assert on drops
    /// afterwards.
    /// </summary>
    public class Recorder : ISceneEventHandler
    {
        public readonly List<SceneEvent> Events = new List<SceneEvent>();

        public void HandleEvent(SceneEvent theEvent)
        {
            Events.Add(theEvent);
        }
    }

    private BtnInventoryBehaviour button;
    private DoorLabelBehaviour label;
    /// <summary>
    /// One recorder per test instance; it only sees events raised after LoadScene registers it.
    /// </summary>
    private readonly Recorder recorder = new Recorder();

    /// <summary>
    /// The shared HUD with these items saved, plus a door label for SIGN_DOOR2 whose collider at
    /// x = 3 is tagged as that door.
    /// </summary>
    private void LoadScene(params ITEM[] saved)
    {
        // Saved before Load so the scene starts out owning these items; each item is stored as its
        // enum's integer value, and the values are joined with commas.
        PlayerPrefs.SetString("babels_inventory", string.Join(",", saved.Select(item => (int)item)));
        Load("scene001", () =>
        {
            // Scene 1's config gets a PictureClue sprite, which the clue item's popup is later
            // expected to show by that name.
            SceneKit.Scene<Sc001SceneConfig>(1).PictureClue = new Sprite("PictureClue");
            label = SceneKit.Add<DoorLabelBehaviour>("Door");
            label.transform.position = new Vector3(3, 0, 0);
            // The collider plus the GameItemBehaviour tagged SIGN_DOOR2 make the label the object
            // that a drop at x = 3 names as ItemDroppedOn.
            label.gameObject.AddComponent<BoxCollider2D>();
            label.gameObject.AddComponent<GameItemBehaviour>().Item = ITEM.SIGN_DOOR2;
            // ExpectedItem matches the tag, so only SIGN_DOOR2 turns the label on; WhenOn and
            // WhenOff are the two objects the label switches between.
            label.ExpectedItem = ITEM.SIGN_DOOR2;
            label.Achievement = BabelConsts.ACHIEVEMENTS.LABEL_DOOR_2;
            label.WhenOn = new GameObject("On");
            label.WhenOff = new GameObject("Off");
        });
        // Looked up after Load so it finds the HUD's button in the newly loaded scene.
        button = Object.FindObjectOfType<BtnInventoryBehaviour>();
        Handler.AddEventHandler(recorder);
        // Advances one frame so the loaded objects have updated once before a test acts.
        Frames();
    }

    /// <summary>
    /// Lists the inventory cells under the inventory's parent in child order, which is the order
    /// the tests compare against the saved items.
    /// </summary>
    private List<HudInventoryItemBehaviour> Cells()
    {
        return button.Inventory.InventoryParent.GetComponentsInChildren<HudInventoryItemBehaviour>().ToList();
    }

    /// <summary>
    /// The empty InlineData passes no items, so saved is an empty array and the open inventory must
    /// show no cells.
    /// </summary>
    [Theory]
    [InlineData]
    [InlineData(ITEM.INFO_CARD, ITEM.CLIP)]
    public void InventoryButtonTogglesOneCellPerOwnedItem(params ITEM[] saved)
    {
        LoadScene(saved);

        Click(button);
        Assert.True(button.Inventory.InventoryRoot.activeSelf);
        // Cells follow the saved order, and each one shows a sprite named after its item.
        Assert.Equal(saved, Cells().Select(cell => cell.Item.Id));
        Assert.Equal(saved.Select(item => item.ToString()), Cells().Select(cell => cell.Image.sprite.name));
        // Cells sit 85 units apart on local x: with INFO_CARD and CLIP the expected positions are
        // 0 and 85.
        Assert.Equal(saved.Select((item, i) => 85f * i), Cells().Select(cell => cell.transform.localPosition.x));

        // A second click closes the inventory, after which Cells() finds nothing.
        Click(button);
        Assert.False(button.Inventory.InventoryRoot.activeSelf);
        Assert.Empty(Cells());
    }

    [Fact]
    public void EachNewItemShowsTheItemGivenPopupInTurn()
    {
        LoadScene();
        var given = button.ItemGiven;

        // Both items arrive in the same frame; the popup must show them one after the other, not
        // just the last.
        Handler.Persistent.Add(ITEM.INFO_CARD);
        Handler.Persistent.Add(ITEM.CLIP);
        Frames();
        Assert.Equal("INFO_CARD", given.ItemImage.sprite.name);
        Assert.Equal(HudItemGivenBehaviour.ANIM_ITEM_GIVE, given.GetComponent<Animator>().CurrentState);

        // After 10 more frames INFO_CARD is still up; after another 10 the popup has moved on to
        // CLIP.
        Frames(10);
        Assert.Equal("INFO_CARD", given.ItemImage.sprite.name);
        Frames(10);
        Assert.Equal("CLIP", given.ItemImage.sprite.name);
    }

    [Fact]
    public void ClickOnClueAndClipSplitsItInTheOpenInventory()
    {
        LoadScene(ITEM.TELETRANSPORT_CLUE_AND_CLIP);
        Click(button);

        // Clicking the combined item replaces it with its two parts, CLIP ahead of
        // TELETRANSPORT_CLUE, in the still-open inventory.
        Click(Cells()[0]);
        Frames();

        Assert.False(Handler.Persistent.Owned(ITEM.TELETRANSPORT_CLUE_AND_CLIP));
        Assert.Equal(new[] { ITEM.CLIP, ITEM.TELETRANSPORT_CLUE }, Cells().Select(cell => cell.Item.Id));
    }

    /// <summary>
    /// Each item maps to the popup sprite it must show; the clue uses the PictureClue set in
    /// LoadScene, and SANDWICH_TASTELESS expects a sprite named after the item itself.
    /// </summary>
    [Theory]
    [InlineData(ITEM.TELETRANSPORT_CLUE, "PictureClue")]
    [InlineData(ITEM.INFO_CARD, "IdCar")]
    [InlineData(ITEM.PAPER_DRAWER01, "ImagePaperDrawer01")]
    [InlineData(ITEM.PAPER_WET, "ImageCluePackages")]
    [InlineData(ITEM.SANDWICH_TASTELESS, "SANDWICH_TASTELESS")]
    public void ItemClickShowsItsPictureInThePopup(ITEM item, string picture)
    {
        LoadScene(item);
        var popup = PopupImageBehaviour.Instance;
        Click(button);

        Click(Cells()[0]);
        Frames();

        Assert.True(popup.Root.activeSelf);
        Assert.Equal(picture, popup.Image.sprite.name);
        // Viewing the picture does not consume the item.
        Assert.True(Handler.Persistent.Owned(item));
        popup.Hide();
        Assert.False(popup.Root.activeSelf);
    }

    /// <summary>
    /// Drags the item's cell by dragY in two moves onto world x (the door is at x = 3).
    /// </summary>
    private void Drag(ITEM item, float dragY, float x, bool drop = true)
    {
        Click(button);
        var cell = Cells().First(c => item == c.Item.Id);
        // The same data goes to both OnDrag calls, each moving dragY / 2, so the drag totals
        // dragY: 60 moves 30 + 30 and 40 moves 20 + 20. The position is world point x projected to
        // the screen.
        var data = new PointerEventData { position = ToScreen(new Vector3(x, 0, 0)), delta = new Vector2(0, dragY / 2), dragging = true };
        cell.OnBeginDrag(data);
        cell.OnDrag(data);
        cell.OnDrag(data);
        // The dragged image is expected to follow the mouse, which the drop-free test checks at
        // (120, 40, 0).
        Input.mousePosition = new Vector3(120, 40, 0);
        Frames(2);
        // With drop false the drag stays open, so the caller can inspect the dragged image before
        // ending it.
        if (drop)
        {
            cell.OnEndDrag(data);
            Frames();
        }
    }

    [Fact]
    public void DroppingTheExpectedItemOnItsDoorLabelTurnsTheLabelOn()
    {
        LoadScene(ITEM.SIGN_DOOR2);
        var dragged = Object.FindObjectOfType<HudDraggedItem>();

        Drag(ITEM.SIGN_DOOR2, 60, 3, drop: false);
        Assert.True(dragged.Root.activeSelf);
        Assert.Equal("SIGN_DOOR2", dragged.Image.sprite.name);
        Assert.Equal(new Vector3(120, 40, 0), dragged.Root.transform.position);

        // Ends the open drag with fresh pointer data that carries only a position, over the door
        // at x = 3.
        Cells().First(c => ITEM.SIGN_DOOR2 == c.Item.Id).OnEndDrag(new PointerEventData { position = ToScreen(new Vector3(3, 0, 0)) });
        Frames();

        Assert.False(dragged.Root.activeSelf);
        // Exactly one drop event is expected, naming the door's tag; the matching drop grants
        // LABEL_DOOR_2, consumes the item and switches the label from WhenOff to WhenOn.
        Assert.Equal(ITEM.SIGN_DOOR2, recorder.Events.Select(e => e.EventData).OfType<DropEventParameters>().Single().ItemDroppedOn.Id);
        Assert.True(Handler.AchievementIsDone((int)BabelConsts.ACHIEVEMENTS.LABEL_DOOR_2));
        Assert.False(Handler.Persistent.Owned(ITEM.SIGN_DOOR2));
        Assert.True(label.WhenOn.activeSelf);
        Assert.False(label.WhenOff.activeSelf);
    }

    /// <summary>
    /// A short drag raises nothing; a drop on nothing names no object; another item leaves the
    /// label off. None of them takes the item or logs an error.
    /// </summary>
    [Theory]
    [InlineData(40, 3, false, null)]
    [InlineData(60, -3, true, null)]
    [InlineData(60, 3, true, ITEM.SIGN_DOOR2)]
    public void DropNamesTheTaggedObjectUnderThePointer(float dragY, float x, bool dropped, ITEM? droppedOn)
    {
        LoadScene(ITEM.INFO_CARD);

        Drag(ITEM.INFO_CARD, dragY, x);

        var drops = recorder.Events.Where(e => BabelConsts.EVENT_ITEM_DROP == e.Key).Select(e => (DropEventParameters)e.EventData).ToList();
        Assert.Equal(dropped, 1 == drops.Count);
        // ItemDroppedOn is null for a drop on nothing, so ?. yields a null Id; with no drops at
        // all, FirstOrDefault also gives null.
        Assert.Equal(droppedOn, drops.Select(drop => drop.ItemDroppedOn?.Id).FirstOrDefault());
        Assert.False(Object.FindObjectOfType<HudDraggedItem>().Root.activeSelf);
        Assert.True(Handler.Persistent.Owned(ITEM.INFO_CARD));
        Assert.False(label.WhenOn.activeSelf);
    }
}
