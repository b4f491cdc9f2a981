/*
 * One inventory icon. NewInstance loads the prefab under the inventory's parent, fills it from a
 * GameItem and tags it with the item id. A click without a drag raises an item-click event.
 * Dragging past the threshold raises one drag event, and the end of the drag raises a drop event
 * naming the item under the pointer, if there is one. OnBeginDrag resets the accumulated movement
 * for each new drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HudInventoryItemBehaviour : MonoBehaviour, IPointerClickHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
{
  public Image Image;

  public Vector2 VerticalDragThreshold = new Vector2(50, 50);

  internal HudInventoryBehaviour inventory;

  private Vector3 dragWoldPositionLast;
  private Vector2 dragAccumulated;

  public GameItem Item { get; private set; }

  public static HudInventoryItemBehaviour NewInstance(GameItem item, HudInventoryBehaviour inventory = null)
  {
    // The inventory argument must be given, because its InventoryParent is read here.
    var go = UnityInstancer.NewInstance("prefabs/inventory_item", inventory.InventoryParent);
    var hudItem = go.GetComponent<HudInventoryItemBehaviour>();
    hudItem.Item = item;
    hudItem.Image.sprite = item.Sprite;
    hudItem.inventory = inventory;
    // The GameItemBehaviour carries the id for drop raycasts that look for items.
    var gameItem = go.GetComponent<GameItemBehaviour>();
    gameItem.Item = item.Id;
    return hudItem;
  }

  public void OnPointerClick(PointerEventData eventData)
  {
    // Keeps the release at the end of a drag from counting as a click.
    if (!eventData.dragging)
    {
      MainSceneHandler.Instance.RaiseEvent(new SceneEvent(BabelConsts.EVENT_ITEM_CLICK, Item, sender: this));
    }
  }
  
  public void OnBeginDrag(PointerEventData eventData)
  {
    dragWoldPositionLast = eventData.pointerPressRaycast.worldPosition;
    dragAccumulated = Vector2.zero;
  }

  public void OnDrag(PointerEventData eventData)
  {
    // Accumulation stops once the threshold is passed, so the drag event fires once per drag. For
    // example, x deltas of 20, 25 and 15 add up to 60 and fire on the third.
    if (!DraggedPastThreshold)
    {
      dragAccumulated += eventData.delta;
      if (DraggedPastThreshold)
      {
        MainSceneHandler.Instance.RaiseEvent(new SceneEvent(BabelConsts.EVENT_ITEM_DRAG, Item, sender: this));
      }
    }
  }

  public void OnEndDrag(PointerEventData eventData)
  {
    // Drags that stay within the threshold raise no drop event.
    if (DraggedPastThreshold)
    {
      GameItem itemDraggedOn = null;
      // Cameras are tried in order, and each ray's 2D hits in order. The first collider carrying a
      // GameItemBehaviour decides and ends the search; when nothing matches, ItemDroppedOn stays
      // null.
      for (int iCam = 0; itemDraggedOn == null && Camera.allCamerasCount > iCam; iCam++)
      {
        var ray = Camera.allCameras[iCam].ScreenPointToRay(eventData.position);
        var hits = Physics2D.GetRayIntersectionAll(ray);
        for (int iHit = 0; itemDraggedOn == null && hits.Length > iHit; iHit++)
        {
          var gameItemBehaviour = hits[iHit].collider.gameObject.GetComponent<GameItemBehaviour>();
          if (null != gameItemBehaviour)
          {
            itemDraggedOn = GameConfig.Instance[gameItemBehaviour.Item];
          }
        }
      }
      MainSceneHandler.Instance.RaiseEvent(new SceneEvent(BabelConsts.EVENT_ITEM_DROP, new DropEventParameters(Item, itemDraggedOn), this));
    }
  }

  /// <summary>
  /// Movement on either axis counts: true once |x| or |y| exceeds its threshold, e.g. 60 sideways
  /// with 50 set.
  /// </summary>
  private bool DraggedPastThreshold
  {
    get
    {
      return VerticalDragThreshold.x < Mathf.Abs(dragAccumulated.x)
          || VerticalDragThreshold.y < Mathf.Abs(dragAccumulated.y);
    }
  }
}
