/// <summary>
/// What ChatFrameBehaviour.Show sets up: the two speakers, whether each shows its reputation bar,
/// and whether the Next button shows.
/// </summary>
public class ChatFrameShowParameters
{
    public ChatFrameShowParameters(BabelConsts.CHARACTERS? left, BabelConsts.CHARACTERS right,
        bool showSpeakerL = false, bool showSpeakerR = false, bool isAnimated = true)
        : this(left, MainSceneHandler.Instance.FindFace(right), showSpeakerL, showSpeakerR, isAnimated)
    {
    }

    /// <summary>
    /// A null speaker leaves that side empty.
    /// </summary>
    public ChatFrameShowParameters(BabelConsts.CHARACTERS? left, SpeakerConfig right = null,
        bool showSpeakerL = false, bool showSpeakerR = false, bool isAnimated = true)
    {
        SpeakerL = MainSceneHandler.Instance.FindFace(left);
        SpeakerR = right;
        ShowReputationL = showSpeakerL;
        ShowReputationR = showSpeakerR;
        ShowNext = isAnimated;
    }

    public SpeakerConfig SpeakerL { get; private set; }

    public SpeakerConfig SpeakerR { get; private set; }

    public bool ShowReputationL { get; private set; }

    public bool ShowReputationR { get; private set; }

    public bool ShowNext { get; private set; }
}
