/*
 * Scanner menu entry that opens the book panel, hiding the other panels first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScannerExtensionBookBehaviour : ScannerExtensionBehaviour
{
  protected override void OnExtensionClick()
  {
    Scanner.BookShow();
  }
}
