using UnityEngine;

/// <summary>
/// A speaker's face, as named by a SpeakerConfig; ChatSpeakerBehaviour shows a copy of it.
/// </summary>
public class ChatSpeakerFaceBehaviour : MonoBehaviour
{
    /// <summary>
    /// One object per ChatExpressions value, in the enum's order; only the current one is shown.
    /// </summary>
    public GameObject[] Expressions;

    /// <summary>
    /// Shown only while the speaker talks.
    /// </summary>
    public GameObject Talking;

    public void SetExpression(ChatExpressions expression)
    {
        if (null == Expressions)
            return;

        for (int i = 0; Expressions.Length > i; ++i)
            if (null != Expressions[i])
                Expressions[i].SetActive((int)expression == i);
    }

    public void SetTalking(bool talking)
    {
        if (null != Talking)
            Talking.SetActive(talking);
    }
}
