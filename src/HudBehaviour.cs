/*
 * Hub of the HUD. Awake hands itself to the inventory and the scanner button, and Reset closes the
 * inventory and turns the scanner off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HudBehaviour : MonoBehaviour
{
  public HudInventoryBehaviour Inventory;

  public BtnScannerBehaviour Scanner;

  void Awake()
  {
    Inventory.Init(this);
    Scanner.Init(this);
  }

  public void Reset()
  {
    Inventory.Hide();
    Scanner.SetScannerOff();
  }
}
