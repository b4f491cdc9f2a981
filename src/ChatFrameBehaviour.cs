/*
 * Runs a two-speaker dialogue frame in Unity. Show sets up both speakers. Say splits the incoming
 * text into pages queued in NextTextsData, and SetTexts shows the first page at once. SetTexts
 * lays out each line of a page through AddText, using pooled text objects, and then sizes a
 * background behind each side's lines. Next shows the next queued page, or raises a scene event
 * when no pages remain. DoIt routes action data to Show, Say or Hide, and Awake must run first
 * because it creates SpeakerR by cloning SpeakerL.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;


using System.Text.RegularExpressions;

public class ChatFrameBehaviour : MonoBehaviour, IActionParametered 
{
    /// <summary>
    /// HIDE is the only key DoIt handles by name; any other value of this enum takes the default
    /// branch.
    /// </summary>
    public enum ACTIONN_KEY
    {
        HIDE = 0,
    };

    #region Links

    public Transform TextRoot; 

    public GameObject ShowNext;

    public Transform BackgroundL;

    public Transform BackgroundR;

    public ChatTextBehaviour TextTemplate;

    public RectTransform BtnNext;

    public ChatSpeakerBehaviour SpeakerL;

    /// <summary>
    /// Stored by Show; SetTexts reads ShowNext from it for every page.
    /// </summary>
    private ChatFrameShowParameters showParameters;

    #endregion

    #region Properties

    public float LineHeight = 1.2f;
    public float TextCharsToSeconds = 0.1f;
    public float BackgroundBorder = 10.0f;

    /// <summary>
    /// Created in Awake as a clone of SpeakerL, mirrored across x = 0.
    /// </summary>
    public ChatSpeakerBehaviour SpeakerR
    {
        get;
        private set;
    }

    /// <summary>
    /// Texts and TextsData are parallel lists, so index i in each describes the same shown line;
    /// AddText and AdjustBackground walk them in lockstep.
    /// </summary>
    IList<ChatTextBehaviour> Texts = new List<ChatTextBehaviour>();
    IList<ChatTextBehaviour> TextsBuffer = new List<ChatTextBehaviour>();
    /// <summary>
    /// Queue of pages; SetTexts removes and shows the first one.
    /// </summary>
    IList<IEnumerable<ChatTextData>> NextTextsData = new List<IEnumerable<ChatTextData>>();

    IList<ChatTextData> TextsData = new List<ChatTextData>();

    #endregion

    #region Methods

    #region Interface

    public void Show(ChatFrameShowParameters parameters)
    {
        showParameters = parameters;

        gameObject.SetActive(true);

        SpeakerL.SetSpeaker(parameters.SpeakerL, isLeft: true);
        SpeakerL.Reputation.UpdateShown(parameters.ShowReputationL);
        // Expressions are reset to Neutral on both sides every time the frame is shown.
        SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.LEFT);

        SpeakerR.SetSpeaker(parameters.SpeakerR, isLeft: false);
        SpeakerR.Reputation.UpdateShown(parameters.ShowReputationR);
        SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);

        ShowNext.SetActive(parameters.ShowNext);
    }

    /// <summary>
    /// Clears the shown lines. With Texts empty, ShowBackground hides both backgrounds.
    /// </summary>
    public void Say()
    {
        ClearTexts();

        ShowBackground();
    }

    /// <summary>
    /// Replaces any queued pages. Consecutive plain lines share one page. A line containing "//"
    /// first flushes the pending page, and then each of its pieces becomes a page of its own. For
    /// example, A, B, "C // D", E gives pages [A, B], [C], [D], [E].
    /// </summary>
    public void Say(IEnumerable<ChatTextData> texts)
    {
        NextTextsData.Clear();

        using (var textsEnum = texts.GetEnumerator())
        {
            var curPage = new List<ChatTextData>();

            // The do body handles the item found by the outer MoveNext, and the inner condition
            // steps through the rest, so the outer loop ends once the inner one has run out.
            while (textsEnum.MoveNext())
                do
                {
                    // Splits on "//" and eats the whitespace around it, so "Hi // there" gives
                    // "Hi" and "there".
                    var regex = @"\s*//\s*";
                    ChatTextData curText = textsEnum.Current;
                    string[] textPieces = Regex.Split(curText.Text, regex);
                    if (1 < textPieces.Length)
                        // complex from lines
                    {
                        if (0 < curPage.Count)
                        // add previous part and start new one
                        {
                            NextTextsData.Add(curPage);
                            curPage = new List<ChatTextData>();
                        }

                        var pieceEnum = textPieces.GetEnumerator();
                        // Readings are split the same way and paired with text pieces by position.
                        // Once readings run out, hasReading stays false, so with 3 pieces and 2
                        // readings the third piece gets a null Pinyin. A null Pinyin gives every
                        // piece a null reading.
                        var readingEnum = (curText.Pinyin != null)
                            ? Regex.Split(curText.Pinyin, regex).GetEnumerator()
                            : new string[0].GetEnumerator();
                        var hasReading = true;
                        while (pieceEnum.MoveNext())
                        {
                            // The copy keeps the source's other fields, such as HAlign and
                            // Interactable, for each piece.
                            var text = new ChatTextData(curText);
                            text.Text = (string)pieceEnum.Current;
                            hasReading = hasReading && readingEnum.MoveNext();
                            text.Pinyin = hasReading
                                ? (string)readingEnum.Current
                                : null;
                            curPage.Add(text);
                            NextTextsData.Add(curPage);
                            curPage = new List<ChatTextData>();
                        }
                    }
                    else
                        // simple single line, add and wait
                        curPage.Add(curText);
                }
                while (textsEnum.MoveNext());

            // Flushes trailing plain lines that were not followed by a split line.
            if (0 < curPage.Count)
                NextTextsData.Add(curPage);
        }

        SetTexts();
    }

    public void Say(ChatTextData text)
    {
        Say(new ChatTextData[] { text });
    }

    public void Say(string id, string text, string pinyin = null)
    {
        Say(new ChatTextData[] { new ChatTextData(text, pinyin, id) });
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
	
	/// <summary>
	/// Show and Hide report completion through onFinish right away. The Say path does not call
	/// onFinish here.
	/// </summary>
	public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
	{
        var emit = false;

        if (data is ChatFrameShowParameters)
        {
            Show((ChatFrameShowParameters)data);
            emit = true;
        }
        else if (data is ChatTextData)
        {
            Say((ChatTextData)data);
        }
        else
        {
            // Data of any other type must be a boxed ACTIONN_KEY or its underlying integer;
            // otherwise the unboxing cast throws.
            var key = (ACTIONN_KEY)data;
            switch (key)
            {
                case ACTIONN_KEY.HIDE:
                    Hide();
                    emit = true;
                    break;
                default:
                    emit = true;
                    break;
            }
        }

        if (emit  &&  onFinish != null)
            onFinish(null, false);
	}	

    public void StopAction()
    {
    }

    /// <summary>
    /// Any alignment other than LEFT selects the right speaker.
    /// </summary>
    public ChatSpeakerBehaviour GetSpeaker(ChatTextData.ChatTextHAligh hAlign)
    {
        return hAlign == ChatTextData.ChatTextHAligh.LEFT
            ? SpeakerL
            : SpeakerR;
    }

    public void SetExpression(ChatExpressions expression, 
        ChatTextData.ChatTextHAligh hAlign = ChatTextData.ChatTextHAligh.LEFT)
    {
        var speaker = GetSpeaker(hAlign);
        speaker.SetExpression(expression);
    }
    #endregion

    /// <summary>
    /// When no pages remain, the end of the text is announced as a scene event instead of being
    /// handled here.
    /// </summary>
    public void Next()
    {
        if (0 == NextTextsData.Count)
            MainSceneHandler.Instance.RaiseEvent(new SceneEvent(BabelConsts.EVENT_TEXT, BabelConsts.EVENT_DATA_TEXT_NEXT, this));
        else
            SetTexts();
    }

    /// <summary>
    /// Grows the pool by one object when it is empty, so a text object is always returned, already
    /// activated.
    /// </summary>
    private ChatTextBehaviour PopNextTextFromBuffer()
    {
        if (0 >= TextsBuffer.Count)
            AddTextsToBuffer();

        ChatTextBehaviour res = null;

        lock (TextsBuffer)
        {
            res = TextsBuffer[0];
            TextsBuffer.RemoveAt(0);
            res.gameObject.SetActive(true);
        }

        return res;
    }

    private void AddTextsToBuffer()
    {
        lock (TextsBuffer)
        {
            // The template was deactivated in Awake, so clones start inactive until
            // PopNextTextFromBuffer activates them.
            var text = Instantiate(TextTemplate);
            text.transform.SetParent(TextRoot);
            text.transform.localScale = Vector3.one;
            TextsBuffer.Add(text);
        }
    }

    /// <summary>
    /// SpeakerR takes SpeakerL's position with x negated, so a left x of 120 becomes -120. Both
    /// speakers are moved to the last sibling so they draw above the other children.
    /// </summary>
    void Awake()
    {
        SpeakerL.transform.SetAsLastSibling();
        var leftPosition = SpeakerL.transform.localPosition;
        var rightPosition = leftPosition; rightPosition.x *= -1.0f;
        SpeakerR = Instantiate(SpeakerL);
        SpeakerR.transform.SetParent(transform);
        SpeakerR.transform.localPosition = rightPosition;
        SpeakerR.transform.localScale = SpeakerL.transform.localScale;
        SpeakerR.transform.SetAsLastSibling();

        Hide();
        HideBackground();

        // Moving the template off TextRoot keeps it out of ClearTexts(false), which destroys every
        // child of TextRoot.
        TextTemplate.transform.SetParent(transform);
        TextTemplate.gameObject.SetActive(false);

        const int TextsBufferInitialSize = 5;
        for (int i = 0; TextsBufferInitialSize > i; ++i)
            AddTextsToBuffer();
    }

    /// <summary>
    /// With keepBuffer, shown objects are deactivated and returned to the pool. Without it, every
    /// child of TextRoot, pooled or shown, is destroyed and the pool emptied.
    /// </summary>
    private void ClearTexts(bool keepBuffer = true)
    {
        ShutUp();

        if (keepBuffer)
        {
            foreach (var ctext in Texts)
            {
                ctext.gameObject.SetActive(false);
                TextsBuffer.Add(ctext);
            }
        }
        else
        {
            while (0 < TextRoot.childCount)
                DestroyImmediate(TextRoot.GetChild(0).gameObject);

            TextsBuffer.Clear();
        }

        Texts.Clear();
        TextsData.Clear();
    }

    private void ShutUp()
    {
        SpeakerL.ShutUp();
        SpeakerR.ShutUp();
    }

    /// <summary>
    /// Stacks lines downward from y = 0. Each existing line's height is subtracted, plus one extra
    /// line height wherever alignment changes between neighbours, including between the last line
    /// and the new one. Half of the first line's line height is then subtracted. Example: heights
    /// 40 and 40, line height 20, alignments LEFT then RIGHT, and a new RIGHT line: -40 - 20 - 40 -
    /// 10 = -110.
    /// </summary>
    private void AddText(ChatTextData text)
    {
        var pos = Vector3.zero;
        var h = 0.0f;
        using (var textsEnum = Texts.GetEnumerator())
        using (var textsDataEnum = TextsData.GetEnumerator())
        if (textsEnum.MoveNext())
        {
            // TextsData is advanced in step with Texts; ndata peeks at the following entry and
            // falls back to the new text for the last existing line.
            textsDataEnum.MoveNext();
            h = textsEnum.Current.TextLocalized.LineHeight;
            do
            {
                var cdata = textsDataEnum.Current;
                var ndata = textsDataEnum.MoveNext() ? textsDataEnum.Current : text;
                pos.y -= textsEnum.Current.TextLocalized.GetHeight();

                if (ndata.HAlign != cdata.HAlign)
                    pos.y -= textsEnum.Current.TextLocalized.LineHeight;
            }
            while (textsEnum.MoveNext());
        }

        var ctext = PopNextTextFromBuffer();
        ctext.Interactable = text.Interactable;
        ctext.Reset();
        ctext.SetText(text);
        // h is still zero when this is the first line, so the new line's own height is used.
        if (0.0f == h)
            h = ctext.TextLocalized.GetHeight();
        pos.y -= h / 2.0f;
        ctext.transform.localPosition = pos;
        Texts.Add(ctext);
        TextsData.Add(text);

        // A non-interactive line makes its speaker talk for 0.1 s per character by default, so 30
        // characters give 3 s.
        if (!text.Interactable)
            GetSpeaker(text.HAlign).Speak(text.Text.Length * TextCharsToSeconds);
    }

    private void ShowBackground()
    {
        AdjustBackground();
    }

    /// <summary>
    /// For each side, finds the highest (from) and lowest (to) line by world y, centres that side's
    /// background between them and stretches it to cover both. A side with no lines has its
    /// background hidden.
    /// </summary>
    private void AdjustBackground()
    {
        ChatTextBehaviour fromL = null;
        ChatTextBehaviour toL = null;
        ChatTextBehaviour fromR = null;
        ChatTextBehaviour toR = null;

        using (var textsEnum = Texts.GetEnumerator())
        using (var textsDataEnum = TextsData.GetEnumerator())
        if (textsEnum.MoveNext())
        {
            textsDataEnum.MoveNext();
            if (textsDataEnum.Current.HAlign == ChatTextData.ChatTextHAligh.LEFT)
                fromL = toL = textsEnum.Current;
            else
                fromR = toR = textsEnum.Current;

            if (textsEnum.MoveNext())
            {
                textsDataEnum.MoveNext();
                do
                {
                    if (textsDataEnum.Current.HAlign == ChatTextData.ChatTextHAligh.LEFT)
                    {
                        if (null == fromL  ||  fromL.transform.position.y < textsEnum.Current.transform.position.y)
                            fromL = textsEnum.Current;
                        if (null == toL  ||  toL.transform.position.y > textsEnum.Current.transform.position.y)
                            toL = textsEnum.Current;
                    }
                    else
                    {
                        if (null == fromR  ||  fromR.transform.position.y < textsEnum.Current.transform.position.y)
                            fromR = textsEnum.Current;
                        if (null == toR  ||  toR.transform.position.y > textsEnum.Current.transform.position.y)
                            toR = textsEnum.Current;
                    }

                    textsDataEnum.MoveNext();
                }
                while (textsEnum.MoveNext());
            }
        }

        var showL = false;
        if (null != fromL  &&  null != toL)
        {
            var tr = BackgroundL.transform as RectTransform;
            var frt = fromL.GetComponent<RectTransform>();
            var trt = toL.GetComponent<RectTransform>();
            var pos = BackgroundL.position;
            var rect = tr.sizeDelta;

            // Uses the frame's LineHeight multiplier (default 1.2) rather than the text's own line
            // height, padding half a scaled line height above the top line and below the bottom
            // one.
            var fromY = frt.offsetMax.y + fromL.TextLocalized.GetHeight() / 2.0f * LineHeight;
            var toY = trt.offsetMin.y - toL.TextLocalized.GetHeight() / 2.0f * LineHeight;

            pos.y = (fromL.transform.position.y + toL.transform.position.y) / 2.0f;
            rect.y = fromY - toY + BackgroundBorder;

            BackgroundL.position = pos;
            tr.sizeDelta = rect;

            showL = true;
        }

        BackgroundL.gameObject.SetActive(showL);

        var showR = false;
        if (null != fromR  &&  null != toR)
        {
            var tr = BackgroundR.transform as RectTransform;
            var frt = fromR.GetComponent<RectTransform>();
            var trt = toR.GetComponent<RectTransform>();
            var pos = BackgroundR.position;
            var rect = tr.sizeDelta;

            var fromY = frt.offsetMax.y + fromR.TextLocalized.GetHeight() / 2.0f * LineHeight;
            var toY = trt.offsetMin.y - toR.TextLocalized.GetHeight() / 2.0f * LineHeight;

            pos.y = (fromR.transform.position.y + toR.transform.position.y) / 2.0f;
            rect.y = fromY - toY + BackgroundBorder;

            BackgroundR.position = pos;
            tr.sizeDelta = rect;

            showR = true;
        }

        BackgroundR.gameObject.SetActive(showR);
    }

    private void HideBackground()
    {
        BackgroundL.gameObject.SetActive(false);
        BackgroundR.gameObject.SetActive(false);
    }

    /// <summary>
    /// The Next button shows only if the stored parameters allow it and no line on the page is
    /// interactive. With the queue empty, the lines are cleared and both backgrounds are hidden.
    /// </summary>
    private void SetTexts()
    {
        var showNextBtn = showParameters.ShowNext;

        ClearTexts();

        if (0 < NextTextsData.Count)
        {
            var texts = NextTextsData[0];
            NextTextsData.RemoveAt(0);
            foreach (var ctext in texts)
			{
                AddText(ctext);
                showNextBtn = showNextBtn  &&  !ctext.Interactable;
			}
        }

        ShowBackground();

        ShowNext.SetActive(showNextBtn);
    }
    #endregion
}
