/*
 * Builds the scanner HUD by hand on scene004 and checks how its button, extension menu and three
 * panels respond to saved achievements and clicks. LoadScene wires the button to one scan view,
 * one intercom and one book, each with the pieces it needs, and Open drives the menu the way a
 * player would. The button's toggle image carries the state: its sprite reads Off, then On while
 * the menu is open, then the chosen extension's own SpriteOn while that panel runs. The book's
 * cards come from a CSV and are unlocked by achievements, so what they show changes once an
 * achievement is set and the book is reopened.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using CHARACTERS = BabelConsts.CHARACTERS;

public class J11J12ScannerTests : GameTest
{
    private BtnScannerBehaviour scanner;
    private ScannerBehaviour scan;
    private IntercommBahaviour intercom;
    private BookBehaviour book;

    /// <summary>
    /// Adds a T called name under parent and sets its active flag; panels that must start hidden
    /// pass active false.
    /// </summary>
    private static T Child<T>(string name, Transform parent, bool active = true) where T : Component
    {
        var child = SceneKit.Add<T>(name, parent);
        child.gameObject.SetActive(active);
        return child;
    }

    /// <summary>
    /// The shared scene plus the scanner button, its three extensions and their panels, with these
    /// global achievements saved. The book's panel holds the cards and their observer.
    /// </summary>
    private void LoadScene(long achievements)
    {
        // The saved global achievements are a bitmask string; bit 7 is the bit the scanner
        // button's visibility follows in these tests.
        PlayerPrefs.SetString("babels_0_achievement", achievements.ToString());
        Load("scene004", () =>
        {
            SceneKit.Scene<SceneConfig>(4);
            var hud = SceneKit.Add<HudBehaviour>("ScannerHud");
            hud.Inventory = Object.FindObjectOfType<HudInventoryBehaviour>();
            // The HUD's scanner and the test's scanner field are the same button; its Root is its
            // own object, so showing or hiding Root shows or hides the button.
            scanner = hud.Scanner = Child<BtnScannerBehaviour>("BtnScanner", hud.transform);
            scanner.Root = scanner.gameObject;
            scanner.ToggleImage = Child<Image>("Toggle", scanner.transform);
            scanner.ToggleImage.sprite = new Sprite("Off");
            scanner.SpriteOn = new Sprite("On");
            // Extensions are matched by object name in Open, so Scan, Intercom and Book must keep
            // these names.
            scanner.ExtensionRoot = new GameObject("Extensions");
            scanner.ExtensionRoot.transform.SetParent(scanner.transform);
            Child<ScannerExtensionScanBehaviour>("Scan", scanner.ExtensionRoot.transform).SpriteOn = new Sprite("ScanOn");
            Child<ScannerExtensionIntercommBehaviour>("Intercom", scanner.ExtensionRoot.transform).SpriteOn = new Sprite("IntercomOn");
            Child<ScannerExtensionBookBehaviour>("Book", scanner.ExtensionRoot.transform).SpriteOn = new Sprite("BookOn");

            scan = SceneKit.Add<ScannerBehaviour>("Scanner");
            scan.Root = new GameObject("ScannerView");
            // The button and the scan view share one camera, which is expected to move to the main
            // camera's position while scanning.
            scan.ScannerCamera = scanner.ScannerCamera = SceneKit.Add<Camera>("ScannerCamera");
            scanner.Scanner = scan.gameObject;

            intercom = SceneKit.Add<IntercommBahaviour>("Intercom");
            intercom.gameObject.AddComponent<GameObjectToggler>();
            // Entries are expected in this list order, each one labelled with the character's
            // name.
            intercom.Communicators = new List<CHARACTERS> { CHARACTERS.Onega, CHARACTERS.Florence };
            intercom.ItemsRoot = Child<RectTransform>("Entries", intercom.transform);
            // The intercom builds one entry per communicator from this template; its face and name
            // children are what each entry fills in.
            intercom.ItemTemplate = SceneKit.Add<IntercommItemBehaviour>("Entry");
            intercom.ItemTemplate.CommunicatorSprite = Child<Image>("Face", intercom.ItemTemplate.transform);
            intercom.ItemTemplate.CommunicatorName = Child<Text>("Name", intercom.ItemTemplate.transform);
            scanner.Intercomm = intercom.gameObject;

            book = SceneKit.Add<BookBehaviour>("Book");
            scanner.Book = book.gameObject;
            book.CardsConfig = SceneKit.Data("book_cards.csv");
            // The cards panel starts inactive; the book's toggler switches it on when the book
            // opens.
            book.CardsObserver = Child<BookCardsObserver>("BookPanel", book.transform, active: false);
            book.gameObject.AddComponent<GameObjectToggler>().ToggleTo = book.CardsObserver.gameObject;
            book.CardsRoot = Child<RectTransform>("Cards", book.CardsObserver.transform);
            // In the card template, ContentRoot holds the three texts and ContentBlocker covers a
            // locked card; exactly one of the two is expected active per card.
            var card = book.CardTemplate = SceneKit.Add<BookCardBehaviour>("Card");
            card.ContentRoot = Child<RectTransform>("Content", card.transform).gameObject;
            card.ContentBlocker = Child<RectTransform>("Blocker", card.transform).gameObject;
            card.TxtTranslation = Child<Text>("Translation", card.ContentRoot.transform);
            card.TxtWord = Child<Text>("Word", card.ContentRoot.transform);
            card.TxtPronunciation = Child<Text>("Pronunciation", card.ContentRoot.transform);
        });
    }

    /// <summary>
    /// Opens the scanner's menu with its button unless it is open, then picks that extension.
    /// </summary>
    private void Open(string extension)
    {
        // The button is only clicked while the menu is closed, so an already open menu is not
        // toggled shut before the extension is picked.
        if (!scanner.ExtensionRoot.activeSelf)
            scanner.OnClick(new PointerEventData());
        scanner.ExtensionRoot.GetComponentsInChildren<ScannerExtensionBehaviour>().First(e => extension == e.name).OnClick(new PointerEventData());
        Frames();
    }

    /// <summary>
    /// With nothing saved the button stays hidden; with bit 7 saved it shows. Either way the menu
    /// starts closed.
    /// </summary>
    [Theory]
    [InlineData(0L, false)]
    [InlineData(1L << 7, true)]
    public void ScannerButtonShowsOnceItsAchievementIsDone(long achievements, bool shown)
    {
        LoadScene(achievements);

        Assert.Equal(shown, scanner.Root.activeSelf);
        Assert.False(scanner.ExtensionRoot.activeSelf);
    }

    [Fact]
    public void ScannerButtonOpensScanIntercomAndBook()
    {
        LoadScene(1L << 7);
        var inventory = Object.FindObjectOfType<BtnInventoryBehaviour>();
        // The inventory is opened first so the test can see that choosing Scan closes it.
        Click(inventory);

        scanner.OnClick(new PointerEventData());
        Assert.True(scanner.ExtensionRoot.activeSelf);
        Assert.Equal("On", scanner.ToggleImage.sprite.name);

        Open("Scan");
        Assert.False(inventory.Inventory.IsShown);
        Assert.False(scanner.ExtensionRoot.activeSelf);
        Assert.Equal("ScanOn", scanner.ToggleImage.sprite.name);
        Assert.True(scan.Root.activeSelf);
        // After one frame the scanner camera is expected to sit where the main camera was moved.
        Camera.main.transform.position = new Vector3(4, 1, -10);
        Frames();
        Assert.Equal(Camera.main.transform.position, scan.ScannerCamera.transform.position);

        // With a panel open, the button closes that panel and resets the toggle sprite to Off
        // instead of reopening the menu.
        scanner.OnClick(new PointerEventData());
        Assert.False(scan.Root.activeSelf);
        Assert.Equal("Off", scanner.ToggleImage.sprite.name);

        Open("Intercom");
        // An extra frame lets the intercom build its entries before they are read.
        Frames();
        var entries = intercom.ItemsRoot.GetComponentsInChildren<IntercommItemBehaviour>();
        // Each entry shows the character's name and a face sprite named call_ plus that name, in
        // Communicators order.
        Assert.Equal(new[] { "Onega", "Florence" }, entries.Select(entry => entry.CommunicatorName.text));
        Assert.Equal(new[] { "call_Onega", "call_Florence" }, entries.Select(entry => entry.CommunicatorSprite.sprite.name));

        scanner.OnClick(new PointerEventData());
        Assert.False(intercom.gameObject.activeSelf);
        Open("Book");
        Assert.True(book.CardsObserver.gameObject.activeSelf);
        Assert.Equal("BookOn", scanner.ToggleImage.sprite.name);
    }

    [Fact]
    public void BookMakesACardPerRowAndGroupsTheUnlockedOnesByType()
    {
        // Bit 7 shows the scanner; the SC001_INTRO bit unlocks the first two cards and leaves the
        // third locked.
        LoadScene(1L << 7 | 1L << (int)BabelConsts.ACHIEVEMENTS.SC001_INTRO);
        Open("Book");

        // There is one card per CSV row, in row order; the first card's word and pronunciation
        // texts, joined by a space, give the expected string.
        Assert.Equal(new[] { "hello", "to be called", "name" }, book.Cards.Select(card => card.TxtTranslation.text));
        Assert.Equal("你好 nǐ hǎo", book.Cards[0].TxtWord.text + " " + book.Cards[0].TxtPronunciation.text);
        Assert.Equal(new[] { true, true, false }, book.Cards.Select(card => card.ContentRoot.activeSelf));
        Assert.Equal(new[] { false, false, true }, book.Cards.Select(card => card.ContentBlocker.activeSelf));
        var observer = book.CardsObserver;
        // The observer groups only unlocked cards by type: Phrase and Verb each get one card, and
        // the locked noun leaves Noun empty.
        Assert.Equal(new[] { book.Cards[0] }, observer[BookCardTypes.Phrase]);
        Assert.Equal(new[] { book.Cards[1] }, observer[BookCardTypes.Verb]);
        Assert.Empty(observer[BookCardTypes.Noun]);

        // The book is closed with the button and opened again after SC001_COMPLETE is set; the
        // third card then shows its content and joins the Noun group.
        Handler.AchievementSetDone((int)BabelConsts.ACHIEVEMENTS.SC001_COMPLETE);
        scanner.OnClick(new PointerEventData());
        Open("Book");

        Assert.True(book.Cards[2].ContentRoot.activeSelf);
        Assert.Equal(new[] { book.Cards[2] }, observer[BookCardTypes.Noun]);
    }
}
