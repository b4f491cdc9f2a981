/*
 * A drop target for packages that mirrors one achievement. Drops go to the board, and the
 * Delivered flag both tints the face and marks the receiver's achievement done or undone. On Start
 * and on each later enable, the flag is reloaded from the stored achievement state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Sc012MailingReceiverBehaviour : MonoBehaviour, IEventSystemHandler, IDropHandler {

    public UnityEngine.UI.Image ImgFace;
    public Sc012BoardBehaviour Backboard { get; private set; }
    public Sc012MailingReceiver Receiver { get; private set; }

    public Color ColWhenNotDelivered;
    private bool m_Delivered;
    public bool Delivered
    {
        get
        {
            return m_Delivered;
        }
        // Leaves the face white when delivered and ColWhenNotDelivered otherwise; with no Receiver
        // set, only the tint changes.
        set
        {
            m_Delivered = value;
            ImgFace.color = value ? Color.white : this.ColWhenNotDelivered;
            if (this.Receiver != null)
            {
                if (value)
                {
                    MainSceneHandler.Instance.AchievementSetDone((int)this.Receiver.Achievement);
                }
                else
                {
                    MainSceneHandler.Instance.AchievementSetUndone((int)this.Receiver.Achievement);
                }
            }
        }
    }

    public void Init(Sc012BoardBehaviour backboard, Sc012MailingReceiver receiver)
    {
        this.Backboard = backboard;
        this.Receiver = receiver;
        this.ImgFace.sprite = receiver.ReceiverFace;
    }

	public void OnDrop(PointerEventData eventData){
		Backboard.OnDrop (this, eventData);
	}

    private bool m_Started;
    private bool Achieved
    {
        get
        {
            bool achived = false;
            if (this.Receiver != null)
            {
                achived = MainSceneHandler.Instance.AchievementIsDone((int)this.Receiver.Achievement);
            }
            return achived;
        }
    }

    /// <summary>
    /// The first OnEnable comes before Start, so m_Started skips it; Start does the first refresh,
    /// and later re-enables refresh again.
    /// </summary>
    private void OnEnable()
    {
        if(this.m_Started)
        {
            this.UpdateState();
        }
	}

	void Start () {
        this.m_Started = true;
        this.UpdateState();
    }

    /// <summary>
    /// Writing the flag back also re-sends the same done or undone state to the achievement store.
    /// </summary>
    private void UpdateState()
    {
        this.Delivered = this.Achieved;
    }
}
