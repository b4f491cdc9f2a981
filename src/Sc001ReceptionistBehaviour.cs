/*
 * Drives the receptionist, who says target-language lines on the right side of the chat, can play
 * a disappear animation and glitches at random intervals. DoIt registers for scene events and
 * waits. HandleEvent finishes the action when a string event arrives that is either the disappear
 * key or the next-text key. Start turns the character off for good once SC001_GAME3 is done. While
 * the character is on, Update counts time since the last glitch. It starts the glitch animation at
 * a random moment between GlitchMinTime and GlitchMaxTime, and resets the timer when the animator
 * leaves the glitch state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc001ReceptionistBehaviour : MonoBehaviour, ISceneEventHandler, IActionParametered, IPointerClickHandler
{
    public enum ACTIONN_KEY
    {
        CHAT1,
        CHAT2,
        CHAT3,
        CHAT4,
        DISAPPEAR
    }

    private const string ANIMATION_GLITCHING = "glitch";
    private const string ANIMATION_DISAPPEAR = "disappear";

    public Sprite SpeakerPicture;
    public float GlitchMinTime = 3f;
    public float GlitchMaxTime = 5f;
    /// <summary>
    /// nextProgress is public and is not read or written anywhere in this class.
    /// </summary>
    public float nextProgress;

    private Action<IEnumerable<ActionParametered>, bool> onFinish;
    private Animator animator;
    private float glitchTime;
    private float glitchTimeNext;
    /// <summary>
    /// Set by StartGlitch and cleared by GlitchEnded. The public IsGlitching also reads isOn.
    /// </summary>
    private bool isGlitching;
    private bool isOn;

    public bool IsGlitching
    {
        get
        {
            // A receptionist that is switched off counts as glitching, so callers see it as
            // unavailable.
            return isGlitching || !isOn;
        }

        private set
        {
            this.isGlitching = value;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Which cutscene plays depends on whether SC001_INTRO is done.
        if (MainSceneHandler.Instance.AchievementIsDone((int)BabelConsts.ACHIEVEMENTS.SC001_INTRO))
        {
            MainSceneHandler.Instance.PlayCutscene(Sc001CutScenes.CUTSCENE_001_006);
        }
        else
        {
            MainSceneHandler.Instance.PlayCutscene(Sc001CutScenes.CUTSCENE_001_001);
        }
    }

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        // The data int maps to the enum in order: 0 to 3 give the chat lines and 4 gives
        // DISAPPEAR. Other values log a warning and finish at once through the else branch.
        ACTIONN_KEY key = (ACTIONN_KEY)((int)data);
        bool waitForNextEvent = false;

        switch (key)
        {
            case ACTIONN_KEY.CHAT1:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
                waitForNextEvent = true;
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_062", false, ChatTextData.ChatTextHAligh.RIGHT));
                break;
            case ACTIONN_KEY.CHAT2:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Angry, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_003", false, ChatTextData.ChatTextHAligh.RIGHT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT3:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Angry, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_005", false, ChatTextData.ChatTextHAligh.RIGHT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.CHAT4:
                MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Angry, ChatTextData.ChatTextHAligh.RIGHT);
                MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsTargetLanguage("01_REC_073", false, ChatTextData.ChatTextHAligh.RIGHT));
                waitForNextEvent = true;
                break;
            case ACTIONN_KEY.DISAPPEAR:
                waitForNextEvent = true;
                // The action stays open until HandleEvent receives an event whose data is the
                // string "disappear", the same text as the animation name.
                animator.Play(ANIMATION_DISAPPEAR);
                break;
            default:
                Debug.LogWarningFormat("Not implementd: {0}", key);
                break;
        }

        if (waitForNextEvent)
        {
            MainSceneHandler.Instance.AddEventHandler(this);
            this.onFinish = onFinish;
        }
        else
        {
            // onFinish is called here without a null check, so a caller that uses an unknown key
            // must pass a callback.
            onFinish(null, false);
        }
    }

    public void StopAction()
    {
    }

    public void HandleEvent(SceneEvent sceneEvent)
    {
        // Events whose data is not a string are ignored, and this object stays registered.
        string theKey = sceneEvent.EventData as string;
        if (null != theKey)
        {
            if (ANIMATION_DISAPPEAR == theKey)
            {
                // isOn is cleared before the object is deactivated, so Update stops and
                // IsGlitching reports true from then on.
                isOn = false;
                this.gameObject.SetActive(false);

                MainSceneHandler.Instance.RemoveEventHandler(this);
                onFinish(null, false);
            }
            else if (BabelConsts.EVENT_DATA_TEXT_NEXT == theKey)
            {
                MainSceneHandler.Instance.RemoveEventHandler(this);
                onFinish(null, false);
            }
        }
    }

    private void Awake()
    {
        this.animator = this.GetComponent<Animator>();
        // This draws the first random glitch threshold and zeroes the timer before the first
        // Update.
        GlitchEnded();
    }

    private void Start()
    {
        // Once SC001_GAME3 is done the receptionist never appears in this scene.
        isOn = !MainSceneHandler.Instance.AchievementIsDone((int)BabelConsts.ACHIEVEMENTS.SC001_GAME3);
        // With SC001_GAME3 done, the object is deactivated here, so Update never runs for it.
        this.gameObject.SetActive(isOn);
    }

    private void Update()
    {
        if (isOn)
        {
            glitchTime += Time.deltaTime;
            if (IsGlitching)
            {
                // While glitching, the timer only resets once the animator's layer 0 has left the
                // "glitch" state.
                if (Animator.StringToHash(ANIMATION_GLITCHING) != animator.GetCurrentAnimatorStateInfo(0).shortNameHash)
                {
                    GlitchEnded();
                }
            }
            else if (glitchTime >= GlitchMinTime)
            {
                // The glitch starts when the timer passes the drawn threshold. GlitchMaxTime is a
                // backstop. For example, with Min 3 and Max 5 and a draw of 4.2, the glitch starts
                // after 4.2 seconds.
                if (ShouldStartGlitch() || glitchTime >= GlitchMaxTime)
                {
                    StartGlitch();
                }
            }
        }
    }

    private bool ShouldStartGlitch()
    {
        return glitchTimeNext <= glitchTime;
    }

    private void StartGlitch()
    {
        IsGlitching = true;
        animator.Play(ANIMATION_GLITCHING);
    }

    private void GlitchEnded()
    {
        IsGlitching = false;
        glitchTime = 0f;
        CalculateNextGlitchTime();
    }

    private void CalculateNextGlitchTime()
    {
        // The float overload of Random.Range includes both ends, so the threshold always lies
        // within GlitchMinTime to GlitchMaxTime.
        glitchTimeNext = UnityEngine.Random.Range(GlitchMinTime, GlitchMaxTime);
    }
}
