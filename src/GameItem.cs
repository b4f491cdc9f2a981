using UnityEngine;

/// <summary>
/// An inventory item as configured in GameConfig.Items.
/// </summary>
[System.Serializable]
public class GameItem
{
  public BabelConsts.ITEM Id;
  public Sprite Sprite;
}
