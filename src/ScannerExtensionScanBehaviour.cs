/*
 * Scanner menu entry that shows the scanner view, aligned with the main camera.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScannerExtensionScanBehaviour : ScannerExtensionBehaviour
{
  protected override void OnExtensionClick()
  {
    Scanner.ScannerShow();
  }
}
