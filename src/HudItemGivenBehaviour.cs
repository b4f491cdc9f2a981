/*
 * Plays the item-given animation through its own ActionSequencer. Give queues an action with this
 * component as both sender and action. DoIt shows the item's sprite and restarts the animation
 * from its start, and AnimationFinished reports completion through the callback that DoIt stored.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using System;

public class HudItemGivenBehaviour : MonoBehaviour, IActionParametered
{
  public Image ItemImage;

  public const string ANIM_ITEM_GIVE = "item_give";

  private Animator ItemGivenAnimator;

  private ActionSequencer ActionSequencer;
  private Action<IEnumerable<ActionParametered>, bool> onFinish;

  public void Give(GameItem item)
  {
    // Without an Animator found in Awake, Give does nothing.
    if (null != ItemGivenAnimator)
    {
      ActionSequencer.Enqueue(new [] { new ActionParametered(this, this, item) }, abortPrevious: false);
    }
  }
  
  public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
  {
    this.onFinish = onFinish;
    var item = (GameItem) data;
    ItemImage.sprite = item.Sprite;
    ItemImage.gameObject.SetActive(true);
    ItemGivenAnimator.Play(ANIM_ITEM_GIVE, 0, 0);
  }

  public void StopAction()
  {
  }
  
  public void AnimationFinished()
  {
    if (onFinish != null)
    {
      // Reports completion with no follow-up actions and false.
      onFinish(null, false);
    }
  }

  void Awake()
  {
    ItemGivenAnimator = GetComponent<Animator>();
    ActionSequencer = gameObject.AddComponent<ActionSequencer>();
  }
}
