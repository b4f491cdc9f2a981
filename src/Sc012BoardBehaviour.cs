/*
 * A drag-and-drop mail board. A package starts a drag through DragStarted, which shows DraggedItem
 * following the pointer, and receivers report drops through OnDrop. A drop delivers only when the
 * dragged package id equals the receiver's expected package. The robot is told each drop's outcome
 * plus a completion value, and when it returns true, delivered ids and receiver flags are reset.
 * Start links every package and receiver to this board, resets, and hides it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc012BoardBehaviour : MonoBehaviour
{
    public GameObject Root;
    public Sc012DraggedItemBehaviour DraggedItem;
    public List<Sc012MailingPackage> Packages;
    public List<Sc012MailingReceiver> Receivers;

    public void Show()
    {
        DraggedItem.Hide();
        Root.SetActive(true);
    }
    public void Hide()
    {
        DraggedItem.Hide();
        Root.SetActive(false);
    }

    public void DragStarted(Sc012MailingPackageBehaviour package, PointerEventData eventData)
    {
        // A package that was already delivered cannot be picked up again.
        if (false == Received.Contains(package.Id))
        {
            DraggedItem.Show(package);
            ItemToPointer(eventData);
        }
    }

    public void Dragged(Sc012MailingPackageBehaviour package, PointerEventData eventData)
    {
        ItemToPointer(eventData);
    }

    public void DragEnded(Sc012MailingPackageBehaviour package, PointerEventData eventData)
    {
        DraggedItem.Hide();
    }

    public void OnDrop(Sc012MailingReceiverBehaviour receiver, PointerEventData eventData)
    {
        // A drop with no active drag, or onto a receiver already served, is ignored.
        if (IsDragging && false == receiver.Delivered)
        {
            bool delivered = false;
            // -1 stands for a receiver with no expected package.
            int deliveryPackageId = null != receiver.Receiver.PackageExpected ? receiver.Receiver.PackageExpected.Id : -1;
            if (DraggedItem.Package.Id == deliveryPackageId)
            {
                delivered = true;
                Received.Add(deliveryPackageId);
                receiver.Delivered = true;
            }
            int? deliveredPackage = null;
            if (delivered)
            {
                deliveredPackage = deliveryPackageId;
            }

            // Integer division makes the second argument 0 until every package is received, then
            // 1; e.g. 2 of 3 gives 0 and 3 of 3 gives 1.
            if (Robot.OnDeliver(deliveredPackage, Received.Count / Packages.Count))
            {
                Reset();
            }
        }
    }

    public BabelConsts.ITEM GetPackageItem(int packageId)
    {
        // Package ids start at 1 and map onto consecutive items from MAIL_PACKAGE_1; id 3
        // gives MAIL_PACKAGE_1 + 2.
        return (BabelConsts.ITEM)(((int)BabelConsts.ITEM.MAIL_PACKAGE_1) + packageId - 1);
    }

    #region Private methods
    /// <summary>
    /// A drag is under way exactly while DraggedItem's GameObject is active.
    /// </summary>
    private bool IsDragging { get { return DraggedItem.gameObject.activeSelf; } }
    private Sc012RobotBehaviour Robot {
        get { return ((Sc012SceneConfig)MainSceneHandler.Instance.SceneConfig).Robot; }
    }

    private HashSet<int> Received;
    private int Fails;

    private void Start()
    {
        Received = new HashSet<int>();
        foreach (Sc012MailingPackage pack in Packages)
        {
            pack.Behaviour.Init(this, pack);
        }
        foreach (Sc012MailingReceiver receiver in Receivers)
        {
            receiver.Behaviour.Init(this, receiver);
        }
        Reset();

        Hide();
    }
    private void ItemToPointer(PointerEventData pointerData)
    {
        // Uses the raw screen position and keeps the item's own z.
        Vector3 vec = pointerData.position;
        vec.z = DraggedItem.transform.position.z;
        DraggedItem.transform.position = vec;
    }
    /// <summary>
    /// Clears Received along with each receiver's Delivered flag, so every package can be dragged
    /// and delivered again.
    /// </summary>
    private void Reset()
    {
        Received.Clear();
        foreach (Sc012MailingReceiver receiver in Receivers)
        {
            receiver.Behaviour.Delivered = false;
        }
        
    }
    #endregion
}
