/*
 * Scanner menu entry that opens the intercom panel after the common reset.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScannerExtensionIntercommBehaviour : ScannerExtensionBehaviour
{
  protected override void OnExtensionClick()
  {
		Scanner.IntercommShow();
  }
}
