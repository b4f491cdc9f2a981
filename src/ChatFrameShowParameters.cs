/// <summary>
/// What ChatFrameBehaviour.Show sets up: the two speakers, whether each shows its reputation bar,
/// and whether the Next button shows.
/// </summary>
public class ChatFrameShowParameters
{
    public ChatFrameShowParameters(BabelConsts.CHARACTERS? left, BabelConsts.CHARACTERS right,
        bool showReputationL = false, bool showReputationR = false, bool showNext = true)
        : this(left, MainSceneHandler.Instance.FindFace(right), showReputationL, showReputationR, showNext)
    {
    }

    /// <summary>
    /// A null speaker leaves that side empty.
    /// </summary>
    public ChatFrameShowParameters(BabelConsts.CHARACTERS? left, SpeakerConfig right = null,
        bool showReputationL = false, bool showReputationR = false, bool showNext = true)
    {
        SpeakerL = MainSceneHandler.Instance.FindFace(left);
        SpeakerR = right;
        ShowReputationL = showReputationL;
        ShowReputationR = showReputationR;
        ShowNext = showNext;
    }

    public SpeakerConfig SpeakerL { get; private set; }

    public SpeakerConfig SpeakerR { get; private set; }

    public bool ShowReputationL { get; private set; }

    public bool ShowReputationR { get; private set; }

    public bool ShowNext { get; private set; }
}
