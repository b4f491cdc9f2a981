/*
 * Base for scanner menu entries. BtnScannerBehaviour.Awake passes itself in through Init. A
 * pointer click resets the HUD, shows this entry's sprite on the scanner button, then runs the
 * subclass's OnExtensionClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class ScannerExtensionBehaviour : MonoBehaviour
{
	public Sprite SpriteOn;

  protected BtnScannerBehaviour Scanner;

	public void Init(BtnScannerBehaviour scanner)
	{
		Scanner = scanner;
	}

	public void OnClick(BaseEventData eventData)
	{
    var pointerData = eventData as PointerEventData; 
    if (pointerData != null)
    {
      OnPointerClick(pointerData);
    }
	}

	protected virtual void OnExtensionClick()
	{
	}

  private void OnPointerClick(PointerEventData eventData)
  {
    // The reset must come first: it turns the scanner off and restores the closed sprite, which
    // ActivateExtension then replaces.
    Scanner.Hud.Reset();
    Scanner.ActivateExtension(this);
    OnExtensionClick();
  }
}
