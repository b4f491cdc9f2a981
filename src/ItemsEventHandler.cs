/*
 * Handles clicks on inventory icons. The constructor maps some item ids to handlers and registers
 * with the given scene handler. On an item-click event it runs the mapped handler, or a default
 * that pops up the icon's own sprite. It then refreshes the icon's inventory so that any change
 * shows. Most handlers show a popup image, but the combined clue item is split in the persistent
 * inventory instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemsEventHandler : ISceneEventHandler
{
  private delegate void OnItemsEventHandle(HudInventoryItemBehaviour inventoryItem);
  private Dictionary<BabelConsts.ITEM, OnItemsEventHandle> itemToHandler;
  private MainSceneHandler sceneHandler;
  
  public ItemsEventHandler(MainSceneHandler sceneHandler)
  {
    itemToHandler = new Dictionary<BabelConsts.ITEM, OnItemsEventHandle>
    {
      { 
        BabelConsts.ITEM.TELETRANSPORT_CLUE_AND_CLIP, 
        OnClickCluesAndClip 
      },{ 
        BabelConsts.ITEM.TELETRANSPORT_CLUE, 
        OnClickClue 
      },{ 
        BabelConsts.ITEM.INFO_CARD,
        OnClickInfoCard
      },
      {
        BabelConsts.ITEM.PAPER_DRAWER01,
        OnClickPaperDrawer01
      },
      {
        BabelConsts.ITEM.PAPER_WET,
        OnClickPaperWet
      }
    };
    sceneHandler.AddEventHandler(this);
    this.sceneHandler = sceneHandler;
  }

  public void HandleEvent(SceneEvent theEvent)
  {
    if (BabelConsts.EVENT_ITEM_CLICK == theEvent.Key)
    {
      // The event must carry a GameItem and come from a HudInventoryItemBehaviour whose inventory
      // is set, since both are read below.
      var item = theEvent.EventData as GameItem;
      var inventoryItem = theEvent.Sender as HudInventoryItemBehaviour;
      var handler = itemToHandler.ContainsKey(item.Id) ? itemToHandler[item.Id] : null;
      if (handler == null)
      {
        handler = OnClickItemDefault;
      }
      handler(inventoryItem);
      inventoryItem.inventory.Refresh();
    }
  }

  void OnClickCluesAndClip(HudInventoryItemBehaviour inventoryItem)
  {
    // Splits the combined item into its two parts; HandleEvent then redraws the open inventory.
    sceneHandler.Persistent.Remove(BabelConsts.ITEM.TELETRANSPORT_CLUE_AND_CLIP);
    sceneHandler.Persistent.Add(BabelConsts.ITEM.CLIP);
    sceneHandler.Persistent.Add(BabelConsts.ITEM.TELETRANSPORT_CLUE);
  }
  void OnClickClue(HudInventoryItemBehaviour inventoryItem)
  {
    // Works only when the active scene config is an Sc001SceneConfig, whose PictureClue is shown.
    PopupImageBehaviour.Instance.Show((MainSceneHandler.Instance.SceneConfig as Sc001SceneConfig).PictureClue);
  }

  void OnClickInfoCard(HudInventoryItemBehaviour inventoryItem)
  {
    PopupImageBehaviour.Instance.Show(GameConfig.Instance.IdCar);
  }

  void OnClickPaperDrawer01(HudInventoryItemBehaviour inventoryItem)
  {
    PopupImageBehaviour.Instance.Show(GameConfig.Instance.ImagePaperDrawer01);
  }

  void OnClickPaperWet(HudInventoryItemBehaviour inventoryItem)
  {
    PopupImageBehaviour.Instance.Show(GameConfig.Instance.ImageCluePackages);
  }

  void OnClickItemDefault(HudInventoryItemBehaviour inventoryItem)
  {
    // Falls back to the sprite on the clicked icon.
    PopupImageBehaviour.Instance.Show(inventoryItem.Image.sprite);
  }
}
