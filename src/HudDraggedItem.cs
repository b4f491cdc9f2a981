/*
 * Shows the dragged item's sprite under the mouse. A drag event stores the item and shows Root; a
 * drop event hides Root and clears the item. Awake starts it hidden, and Start registers it for
 * scene events.
 */
using UnityEngine;
using UnityEngine.UI;


public class HudDraggedItem : MonoBehaviour, ISceneEventHandler
{
  public GameObject Root;
  public Image Image;

  private GameItem Item;

  public void HandleEvent(SceneEvent theEvent)
  {
    switch (theEvent.Key)
    {
      case BabelConsts.EVENT_ITEM_DRAG:
        Item = (GameItem) theEvent.EventData;
        Image.sprite = Item.Sprite;
        Root.SetActive(true);
        break;
      case BabelConsts.EVENT_ITEM_DROP:
        Root.SetActive(false);
        Item = null;
        break;
    } 
  }

  void Awake()
  {
    Root.SetActive(false);
  }
  
  void Start()
  {
    MainSceneHandler.Instance.AddEventHandler(this);
  }

  void Update()
  {
    if (Root.activeSelf)
    {
      // Runs every frame while shown, keeping the image on the mouse position.
      Root.GetComponent<RectTransform>().position = Input.mousePosition;
    }
  }
}
