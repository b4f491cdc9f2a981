/*
 * Inventory button: a click opens or closes the HUD inventory, and an add-item scene event plays
 * the given-item animation. It registers with the scene handler in Start so it receives those
 * events.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BtnInventoryBehaviour : MonoBehaviour, ISceneEventHandler, IPointerClickHandler
{
  public HudInventoryBehaviour Inventory;
  public HudItemGivenBehaviour ItemGiven;

  public void OnPointerClick(PointerEventData eventData)
  {
    Inventory.Toogle();
  }

  public void HandleEvent(SceneEvent theEvent)
  {
    switch (theEvent.Key)
    {
      // The event data is an item id, which GameConfig turns into the configured item, or into a
      // bare item holding only the id.
      case BabelConsts.EVENT_ADD_ITEM:
        var id = (BabelConsts.ITEM)theEvent.EventData;
        var item = GameConfig.Instance[id];
        ItemGiven.Give(item);
        break;
    }
  }
  
  void Start()
  {
    MainSceneHandler.Instance.AddEventHandler(this);
  }
}
