/*
 * Inventory strip. Show builds one icon per id in the persistent inventory and lays the icons out
 * left to right; Hide destroys all icons and closes the strip. Init gives it the HUD, and Start
 * hides it so that it first opens empty.
 */
using UnityEngine;

public class HudInventoryBehaviour : MonoBehaviour
{
  public float CellOffset0;
  public float CellWidth;
  public float CellBorder;

  public Transform InventoryParent;
  public GameObject InventoryRoot;

  public bool IsShown { get { return InventoryRoot.activeSelf; } }

  private HudBehaviour Hud;

  public void Init(HudBehaviour hud)
  {
    Hud = hud;
  }

  public void Toogle()
  {
    if (IsShown) Hide();
    else Show();
  }

  public void Show()
  {
    InventoryParent.localPosition = Vector3.zero;
    // Each icon is moved right from its prefab position by the current offset. For example,
    // CellOffset0 10, CellWidth 80 and CellBorder 5 give offsets of 10, 95 and 180.
    float offset = CellOffset0;
    foreach (BabelConsts.ITEM id in MainSceneHandler.Instance.Persistent.Inventory)
    {
      var invItem = HudInventoryItemBehaviour
        .NewInstance(GameConfig.Instance[id], this)
        .transform;
      invItem.SetParent(InventoryParent);
      invItem.localScale = Vector3.one;
      var pos = invItem.localPosition;
      pos.x += offset;
      invItem.localPosition = pos;
      offset += CellWidth + CellBorder;
    }
    InventoryRoot.SetActive(true);
  }

  public void Hide()
  {
    // Unparenting lowers childCount at once, so the loop ends. DestroyImmediate removes the icons
    // before a following Show, as in Refresh.
    while (0 < InventoryParent.childCount)
    {
      var invItem = InventoryParent.GetChild(0);
      invItem.SetParent(null);
      DestroyImmediate(invItem.gameObject);
    }
    InventoryRoot.SetActive(false);
  }

  /// <summary>
  /// Rebuilds only when open; ItemsEventHandler calls it once an item click was handled, so a
  /// change made by the click shows at once.
  /// </summary>
  public void Refresh()
  {
    if (IsShown)
    {
      Hide();
      Show();
    }
  }

  void Start()
  {
    Hide();
  }
}
