/*
 * Drives the scanner button and its panels. A click opens a menu of extensions; an extension then
 * swaps in its own sprite and shows the scanner, intercom or book panel, and the next click closes
 * everything. The toggle image's sprite doubles as state: the sprite captured in Awake means
 * closed. Awake hands itself to every child extension, and Start fetches the three panel togglers,
 * so the show and hide methods need Start to have run. The whole button is hidden when the
 * EnabledWhenDone achievement isn't done by the time Start runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class BtnScannerBehaviour : MonoBehaviour
{
  public GameObject Root;

  public GameObject Scanner;

  public GameObject Intercomm;

  public GameObject Book;

  public GameObject ExtensionRoot;

  public Image ToggleImage;

  public Sprite SpriteOn;

  public Camera ScannerCamera;

  public BabelConsts.ACHIEVEMENTS EnabledWhenDone = BabelConsts.ACHIEVEMENTS.SC004_DRAWERBACK;

  private Sprite SpriteOff;

	private IGameObjectToggler ScannerToggler;
	private IGameObjectToggler IntercommToggler;
  private IGameObjectToggler BookToggler;

  public HudBehaviour Hud { get; private set; }

  public void Init(HudBehaviour hud)
  {
    Hud = hud;
  }

  /// <summary>
  /// Events that are not pointer events are ignored.
  /// </summary>
  public void OnClick(BaseEventData eventData)
  {
    var pointerData = eventData as PointerEventData; 
    if (pointerData != null)
    {
      OnPointerClick(pointerData);
    }
  }

	/// <summary>
	/// Any sprite other than SpriteOff counts as open, so after this call the next button click
	/// takes the close branch.
	/// </summary>
	public void ActivateExtension(ScannerExtensionBehaviour scannerExtension)
	{
		ToggleImage.sprite = scannerExtension.SpriteOn;
		ToggleImage.SetNativeSize();
		ExtensionRoot.SetActive(false);
	}

	public void ScannerShow()
	{
		// Copies the main camera's pose so that the scanner camera looks at the same view.
		ScannerCamera.transform.position = Camera.main.transform.position;
		ScannerCamera.transform.rotation = Camera.main.transform.rotation;
		ScannerToggler.Show();
	}

  public void ScannerHide()
	{
		ScannerToggler.Hide();
		SetScannerOff();
	}

	public void IntercommShow()
	{
		IntercommToggler.Show();
	}

	/// <summary>
	/// Closing the intercom goes through SetScannerOff, which hides all three panels and restores
	/// the closed sprite.
	/// </summary>
	public void IntercommHide()
	{
		SetScannerOff();
	}

  public void BookShow()
  {
    HideAll();
    BookToggler.Show();
  }

  public void BookHide()
  {
    BookToggler.Hide();
    SetScannerOff();
  }

  public void HideAll()
  {
    ScannerToggler.Hide();
    IntercommToggler.Hide();
    BookToggler.Hide();
  }

  void Awake ()
	{
		// This initial sprite is captured before anything changes it. OnPointerClick compares
		// against it to tell closed from open.
		SpriteOff = ToggleImage.sprite;
		var scannerExtensions = gameObject.GetComponentsInChildren<ScannerExtensionBehaviour>();
		foreach (var extension in scannerExtensions)
		{
			extension.Init(this);
		}
	}
	
	void Start ()
  {
    ScannerToggler = Scanner.GetComponent<GameObjectToggler>();
    IntercommToggler = Intercomm.GetComponent<GameObjectToggler>();
    BookToggler = Book.GetComponent<GameObjectToggler>();
    SetScannerOff();
    if(!MainSceneHandler.Instance.AchievementIsDone((int) EnabledWhenDone))
    {
      Root.SetActive(false);
    }
  }

  void OnPointerClick(PointerEventData eventData)
  {
    // Example: the button is closed and the menu hidden, so a click shows the menu and sets
    // SpriteOn. The next click sees SpriteOn rather than SpriteOff and closes everything.
    var isClosed = ToggleImage.sprite == SpriteOff;
    if (isClosed)
    {
      ExtensionRoot.SetActive(!ExtensionRoot.activeSelf);
      ToggleImage.sprite = ExtensionRoot.activeSelf ? SpriteOn : SpriteOff;
      ToggleImage.SetNativeSize();
    }
    else
    {
      SetScannerOff();
    }
  }

  /// <summary>
  /// Full reset: all panels are hidden, the closed sprite is back, and the menu is hidden. The
  /// image is resized to the new sprite's native size.
  /// </summary>
  public void SetScannerOff()
  {
    HideAll();
    ToggleImage.sprite = SpriteOff;
    ToggleImage.SetNativeSize();
    ExtensionRoot.SetActive(false);
  }
}
