/*
 * Runs an interview mini-game. Play or DoIt start a round through CheckQuestionsLimit, which
 * either ends the game or shows the interviewee with the five fixed question texts. HandleEvent
 * answers the picked question from the current interviewee's record and counts it. It also records
 * the interviewee's RequestedId whenever the answer equals it. A text-next event goes back to
 * CheckQuestionsLimit, so asking, answering and checking repeat until the data target is met, the
 * question limit is hit or the chat quits. QuestionsCount and RetrievedDataSet carry over between
 * interviewees and are reset only when the question limit is hit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sc010Game1 : MonoBehaviour, ISceneEventHandler, IActionParametered
{
    const int ACHIEVEMENT = (int)BabelConsts.ACHIEVEMENTS.SC010_GAME1;

    /// <summary>
    /// Zero or less turns the limit off in CheckQuestionsLimit.
    /// </summary>
    public int QuetionsMax = 6;
    public int QuestionsCount;
    /// <summary>
    /// Number of distinct requested ids needed for the achievement; zero or less means the target
    /// is never reached.
    /// </summary>
    public int RetrievedDataExpected = 5;
    public int RetrievedDataCount { get { return RetrievedDataSet.Count; } }
    /// <summary>
    /// A set, so the same requested id retrieved twice counts once toward RetrievedDataExpected.
    /// </summary>
    HashSet<string> RetrievedDataSet = new HashSet<string>();

    public string QuestionNameId;
    public string QuestionAgeId;
    public string QuestionCountryId;
    public string QuestionHelloId;
    public string QuestionByeId;
    public string ResponseHelloyId;
    ICollection<ChatTextData> texts;
    Sc010InterviewedData currentInterviwedData;

    public void Play(Sc010InterviewedData interviewedData)
    {
        this.currentInterviwedData = interviewedData;

        CheckQuestionsLimit();
    }

    public void HandleEvent(SceneEvent theEvent)
    {
        if (theEvent.EventData is ChatTextData)
        {
            ChatTextData data = theEvent.EventData as ChatTextData;
            String eventDataId = (null != data) ? data.Id : null;
            if (!string.IsNullOrEmpty(eventDataId))
            {
                bool incrementQuestions = true;
                String responseId = null;

                // Hello gets its fixed reply and Bye gets none; neither uses up a question.
                if (eventDataId == QuestionHelloId)
                {
                    responseId = ResponseHelloyId;
                    incrementQuestions = false;
                }
                else if (eventDataId == QuestionByeId)
                {
                    incrementQuestions = false;
                }
                else if (eventDataId == QuestionAgeId)
                {
                    responseId = currentInterviwedData.AgeId;
                }
                else if (eventDataId == QuestionNameId)
                {
                    responseId = currentInterviwedData.NameId;
                }
                else if (eventDataId == QuestionCountryId)
                {
                    responseId = currentInterviwedData.CountryId;
                }

                // Only an answer equal to the interviewee's RequestedId counts; e.g. with
                // RequestedId equal to AgeId, asking age adds it and asking name does not.
                if (false == string.IsNullOrEmpty(currentInterviwedData.RequestedId)
                    && currentInterviwedData.RequestedId == responseId)
                {
                    RetrievedDataSet.Add(currentInterviwedData.RequestedId);
                }

                // Every id other than Hello and Bye counts, including an id that matches no
                // question.
                if (incrementQuestions)
                {
                    ++QuestionsCount;
                }

                // A null response, from Bye or an unmatched id, ends the conversation instead of
                // playing an answer.
                if (null != responseId)
                {
                    MainSceneHandler.Instance.PlayCutscene(Sc010CutScenes.CUTSCENE008, ChatTextData.NewAsTargetLanguage(responseId, false, ChatTextData.ChatTextHAligh.RIGHT));
                }
                else
                {
                    Quit();
                }
            }
        }
        else if (theEvent.EventData.Equals(BabelConsts.EVENT_DATA_TEXT_NEXT))
        {
            CheckQuestionsLimit();
        }
    }

    #region IActionParametered implementation

    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        CheckQuestionsLimit();
    }

    public void StopAction()
    {

    }

    #endregion

    #region Private methods

    void ShowQuestion()
    {
        MainSceneHandler.Instance.Chat.Say(texts);
    }

    #endregion

    #region MonoBehaviour

    /// <summary>
    /// Builds the question list once, in the order name, age, country, hello, bye, all left-aligned
    /// as the questioner's lines.
    /// </summary>
    void Start()
    {
        texts = new LinkedList<ChatTextData>();
        foreach (string s in new List<string>() { QuestionNameId, QuestionAgeId, QuestionCountryId, QuestionHelloId, QuestionByeId })
        {
            texts.Add(ChatTextData.NewAsTargetLanguage(s, true, ChatTextData.ChatTextHAligh.LEFT));
        }
    }

    #endregion

    /// <summary>
    /// Registers for scene events before saying the questions, so the player's pick reaches
    /// HandleEvent.
    /// </summary>
    void DoOnQuestion()
    {
        MainSceneHandler.Instance.Chat.Show(new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, this.currentInterviwedData.Character));
        MainSceneHandler.Instance.AddEventHandler(this);
        ShowQuestion();
    }

    void DoOnQuestionLimit()
    {
        // Progress is wiped, so the next attempt starts with zero questions asked and no retrieved
        // data.
        this.ClearProgress();
        this.Quit();

        MainSceneHandler.Instance.PlayCutscene(Sc010CutScenes.CUTSCENE005);
    }

    void Quit()
    {
        // After this, HandleEvent gets no more events, and Play must supply a new interviewee
        // before the next round.
        currentInterviwedData = null;
        MainSceneHandler.Instance.Chat.Hide();
        MainSceneHandler.Instance.RemoveEventHandler(this);
    }

    /// <summary>
    /// The checks run in order. If the achievement is already done, the game ends with CUTSCENE006.
    /// If RetrievedDataExpected is reached, the game sets the achievement and plays CUTSCENE007.
    /// Otherwise it asks again while QuestionsCount is below QuetionsMax; e.g. at 5 of 6 it asks
    /// again, and at 6 of 6 it hits the limit.
    /// </summary>
    public void CheckQuestionsLimit()
    {
        if (MainSceneHandler.Instance.AchievementIsDone(ACHIEVEMENT))
        {
            this.Quit();
            MainSceneHandler.Instance.PlayCutscene(Sc010CutScenes.CUTSCENE006);
        } else if (0 < RetrievedDataExpected && RetrievedDataCount >= RetrievedDataExpected)
        {
            MainSceneHandler.Instance.AchievementSetDone(ACHIEVEMENT);
            this.Quit();
            MainSceneHandler.Instance.PlayCutscene(Sc010CutScenes.CUTSCENE007);
        }
        else if (0 >= QuetionsMax || QuetionsMax > QuestionsCount)
        {
            DoOnQuestion();
        } else
        {
            DoOnQuestionLimit();
        }
    }

    void ClearProgress()
    {
        this.QuestionsCount = 0;
        this.RetrievedDataSet.Clear();
    }
}
