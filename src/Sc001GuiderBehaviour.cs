/*
 * Plays one line of scripted chat for each action key as a step in a queued action sequence, then
 * waits for the next scene event to report completion. DoIt turns the boxed key into a
 * ACTIONN_KEY, sets the right-side speaker's expression and says one text id. For a handled key it
 * registers this object as a scene event handler and keeps the completion callback. HandleEvent
 * unregisters and calls that callback, so the sequence can go on. DoIt must therefore run before
 * HandleEvent, and only one action is pending at a time because a single callback field is kept.
 */
using static BabelConsts;
using UnityEngine;

public class Sc001GuiderBehaviour : MonoBehaviour, ISceneEventHandler, IActionParametered
{
    /// <summary>
    /// Keys take default values starting at 0, so CHAT1 is 0 and CHAT39 is 38. The int passed to
    /// DoIt selects the key by this position, so reordering or inserting members changes which line
    /// each caller's number plays.
    /// </summary>
    public enum ACTIONN_KEY
    {
        CHAT1,
        CHAT2,
        CHAT3,
        CHAT4,
        CHAT5,
        CHAT6,
        CHAT7,
        CHAT8,
        CHAT9,
        CHAT10,
        CHAT11,
        CHAT12,
        CHAT13,
        CHAT14,
        CHAT15,
        CHAT16,
        CHAT17,
        CHAT18,
        CHAT19,
        CHAT20,
        CHAT21,
        CHAT22,
        CHAT23,
        CHAT24,
        CHAT25,
        CHAT26,
        CHAT27,
        CHAT28,
        CHAT29,
        CHAT30,
        CHAT31,
        CHAT32,
        CHAT33,
        CHAT34,
        CHAT35,
        CHAT36,
        CHAT37,
        CHAT38,
        CHAT39,
    }
    public Sprite SpeakerPicture;

    /// <summary>
    /// Callback from the most recent DoIt that matched a key; HandleEvent calls it and it is
    /// replaced on the next such DoIt.
    /// </summary>
    private System.Action<System.Collections.Generic.IEnumerable<ActionParametered>, bool> onFinish;

    /// <summary>
    /// The sender is not read. The data selects the line, and the onFinish callback is called once
    /// the line's event arrives.
    /// </summary>
    public void DoIt(object sender, object data, System.Action<System.Collections.Generic.IEnumerable<ActionParametered>, bool> onFinish)
    {
        // data is unboxed as int, so a boxed value of another type throws InvalidCastException. An
        // int outside 0..38 reaches the default branch, for example 39 logs a warning.
        ACTIONN_KEY keyData = (ACTIONN_KEY)(int)data;
        // Set by every matched case; only then does the method wait for an event and keep the
        // callback.
        bool isExec = false;
        switch (keyData)
        {
            // Each case sets an expression on the right-aligned side before saying its line, so
            // the face matches that line.
            case ACTIONN_KEY.CHAT1:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Angry, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_007"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT2:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Angry, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_014"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT3:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Angry, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_016"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT4:
                // CHAT4 and CHAT28 use the Surprised expression. CHAT1 to CHAT3 use Angry, and the
                // rest that set one use Neutral.
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_018"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT5:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_020"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT6:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                // Up to CHAT6, every line is created as source-language text.
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_022"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT7:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                // From CHAT7 to CHAT25, keys alternate between target-language and source-language
                // lines; the target-language ones are the odd keys.
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_023"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT8:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_024"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT9:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_025"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT10:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_026"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT11:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_027"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT12:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_028"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT13:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_029"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT14:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_030"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT15:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_031"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT16:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_032"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT17:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                // Source and target lines are built from separate text ids, so each side can be
                // changed on its own.
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_033"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT18:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_034"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT19:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_035"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT20:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_036"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT21:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_037"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT22:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_038"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT23:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_039"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT24:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_040"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT25:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_041"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT26:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_042"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT27:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                // CHAT26 to CHAT29 skip some ids in the sequence, so the text ids do not follow
                // the key numbers here.
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_049"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT28:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Surprised, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_052"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT29:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_066"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT30:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                // CHAT30 says the same target-language id as CHAT7. Likewise, CHAT32 repeats
                // CHAT11, CHAT34 repeats CHAT15, CHAT36 repeats CHAT19 and CHAT38 repeats CHAT21,
                // each placed between new source-language lines.
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_023"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT31:
                // CHAT31 does not call SetExpression, so the right-side face keeps whatever
                // expression was set last.
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_067"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT32:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_027"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT33:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_068"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT34:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_031"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT35:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                // The later source-language lines continue their own numbering while the
                // target-language lines are reused from earlier keys.
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_069"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT36:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_035"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT37:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_070"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT38:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_037"));
                isExec = true;
                break;
            case ACTIONN_KEY.CHAT39:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_071"));
                isExec = true;
                break;
            default:
                // An unmatched key only logs. No handler is added and the callback is not stored,
                // so this object will not call onFinish for that key.
                Debug.LogWarningFormat("Not implementd: {0}", keyData);
                break;

        }

        // Registration comes after Say, so the handler is in place only once the line has been
        // issued.
        if(isExec){
            // Registering makes the next scene event, of any type, finish this action.
            MainSceneHandler.Instance.AddEventHandler(this);
            this.onFinish = onFinish;
        }
    }

    public void StopAction()
    {
    }

    /// <summary>
    /// The event's type and contents are not checked; any delivered event completes the pending
    /// line.
    /// </summary>
    public void HandleEvent(SceneEvent sceneEvent)
    {
        // Unregistering first means a later event will not call the same callback again.
        MainSceneHandler.Instance.RemoveEventHandler(this);
       // The callback receives no follow-up actions and false.
       this.onFinish.Invoke(null, false);
    }
}
