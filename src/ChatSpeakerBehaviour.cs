using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One side of the chat frame: the speaker's face (a copy of its SpeakerConfig's face under
/// FaceRoot), name and reputation bar. It hides itself when there is no speaker.
/// </summary>
public class ChatSpeakerBehaviour : MonoBehaviour
{
    public ChatReputationBehaviour Reputation;

    public Transform FaceRoot;

    public Text Name;

    public SpeakerConfig Speaker { get; private set; }

    public bool IsLeft { get; private set; }

    /// <summary>
    /// The copy of Speaker's face being shown, or null.
    /// </summary>
    public ChatSpeakerFaceBehaviour Face { get; private set; }

    public ChatExpressions Expression { get; private set; }

    public bool IsTalking { get; private set; }

    private ChatSpeakerFaceBehaviour faceSource;
    private float talkingLeft;

    public void SetSpeaker(SpeakerConfig speaker, bool isLeft)
    {
        Speaker = speaker;
        IsLeft = isLeft;
        ShutUp();

        gameObject.SetActive(null != speaker);
        if (null == speaker)
            return;

        if (null != Name)
            Name.text = speaker.Name;

        SetFace(speaker.Face);
    }

    public void SetExpression(ChatExpressions expression)
    {
        Expression = expression;
        if (null != Face)
            Face.SetExpression(expression);
    }

    /// <summary>
    /// Talks for that many seconds, unless ShutUp comes first.
    /// </summary>
    public void Speak(float seconds)
    {
        if (null == Speaker)
            return;

        talkingLeft = seconds;
        SetTalking(true);
    }

    public void ShutUp()
    {
        talkingLeft = 0.0f;
        SetTalking(false);
    }

    private void SetTalking(bool talking)
    {
        IsTalking = talking;
        if (null != Face)
            Face.SetTalking(talking);
    }

    /// <summary>
    /// The copy is kept while the same face is asked for again.
    /// </summary>
    private void SetFace(ChatSpeakerFaceBehaviour source)
    {
        if (source != faceSource  ||  null == Face)
        {
            if (null != Face)
                Destroy(Face.gameObject);

            Face = null;
            faceSource = source;
            if (null != source)
            {
                Face = Instantiate(source);
                Face.transform.SetParent(null != FaceRoot ? FaceRoot : transform);
                Face.transform.localPosition = Vector3.zero;
                Face.transform.localScale = Vector3.one;
                Face.gameObject.SetActive(true);
            }
        }

        if (null != Face)
        {
            Face.SetExpression(Expression);
            Face.SetTalking(IsTalking);
        }
    }

    void Update()
    {
        if (IsTalking)
        {
            talkingLeft -= Time.deltaTime;
            if (0.0f >= talkingLeft)
                ShutUp();
        }
    }
}
