/*
 * Tags a scene object with an item id; drop raycasts look for it to find the target item.
 */
using UnityEngine;

public class GameItemBehaviour : MonoBehaviour
{
  public BabelConsts.ITEM Item;
}
