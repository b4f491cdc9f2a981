using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One chat bubble. A click raises the text event with its ChatTextData, whether it is
/// interactable or not.
/// </summary>
public class ChatTextBehaviour : MonoBehaviour, IPointerClickHandler
{
    public TextLocalizedBehaviour TextLocalized;

    public bool Interactable { get; set; }

    public ChatTextData Data { get; private set; }

    /// <summary>
    /// Clears the shown text and its data before the bubble is reused.
    /// </summary>
    public void Reset()
    {
        Data = null;
        TextLocalized.SetText(string.Empty, null);
    }

    public void SetText(ChatTextData text)
    {
        Data = text;
        TextLocalized.SetText(text.Text, text.Pinyin);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (null != Data)
            MainSceneHandler.Instance.RaiseEvent(new SceneEvent(BabelConsts.EVENT_TEXT, Data, this));
    }
}
