/*
 * Runs a quiz from a text asset in which each line holds an answer, optionally followed by "=" and
 * a question. Load turns the lines into an ordered list of answers and an answer-to-question map.
 * Play shows the chat, registers this object for scene events, fills the reputation bar and asks
 * the first question. Each chat selection event is checked against the current answer. A correct
 * choice moves to the next entry and plays one cutscene after the last; a wrong choice drains the
 * bar and plays another cutscene once it reaches zero.
 */
using static BabelConsts;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class Sc001Game003 : ISceneEventHandler
{
    private readonly Dictionary<string, string> answerToQuestion;
    private readonly IList<string> answers;

    /// <summary>
    /// Position in answers of the entry being asked; Play resets it to 0 and DoOnCorrect advances
    /// it.
    /// </summary>
    private int currentQuestionIndex;

    public Sc001Game003(TextAsset questionAnswer, int allowedIncorrect)
    {
        QuestionAnswer = questionAnswer;
        this.answerToQuestion = new Dictionary<string, string>();
        this.answers = new List<string>();
        this.currentQuestionIndex = 0;
        AllowedIncorrect = allowedIncorrect;
    }

    public TextAsset QuestionAnswer { get; private set; }

    public int AllowedIncorrect { get; private set; }


    public ChatReputationBehaviour ReputationBar
    {
        get
        {
            return MainSceneHandler.Instance.Chat.SpeakerR.Reputation;
        }
    }

    public void Play()
    {
        // Play reloads the asset, so replaying starts from a freshly parsed list.
        this.Load(this.QuestionAnswer.text);
        MainSceneHandler.Instance.Chat.Show(new ChatFrameShowParameters(CHARACTERS.Jeremy, CHARACTERS.Receptionist, false, true, true));
        MainSceneHandler.Instance.AddEventHandler(this);
        this.ReputationBar.SetProgress(1f);
        this.currentQuestionIndex = 0;
        ShowQuestion();
    }

    public void HandleEvent(SceneEvent theEvent)
    {
        if (theEvent.EventData is ChatTextData)
        {
            ChatTextData chatTextData = theEvent.EventData as ChatTextData;
            // Events whose data is not ChatTextData, or whose Id is null or empty, are ignored and
            // never count as wrong.
            string id = chatTextData == null ? null : chatTextData.Id;
            if (!string.IsNullOrEmpty(id))
            {
                // The selected line's Id is compared with the current answer's text, not with an
                // index.
                if (this.CurrentAnswer == id)
                {
                    DoOnCorrect();
                }
                else
                {
                    DoOnIncorrect();
                }
            }
        }
    }

    private void ShowQuestion()
    {
        // Every loaded answer is offered as a choice for every question, in a new random order
        // each time.
        IList<ChatTextData> shuffled = new List<ChatTextData>();
        foreach (string answer in this.answers)
        {
            shuffled.Add(ChatTextData.NewAsTargetLanguage(answer, true, ChatTextData.ChatTextHAligh.LEFT));
        }
        shuffled = CollectionsUtil.Suffle(shuffled);

        string question = this.CurrentQuestion;
        if (!string.IsNullOrEmpty(question))
        {
            // The question goes first, right-aligned and not marked as a choice; answers without a
            // question show only the choices.
            shuffled.Insert(0, ChatTextData.NewAsTargetLanguage(question, false, ChatTextData.ChatTextHAligh.RIGHT));
        }
        MainSceneHandler.Instance.Chat.Say(shuffled);
    }

    private string CurrentQuestion
    {
        get
        {
            // Lines without "=" have no map entry, so this yields null for them.
            return answerToQuestion.ContainsKey(this.CurrentAnswer) ? answerToQuestion[this.CurrentAnswer] : null;
        }
    }

    private string CurrentAnswer
    {
        get
        {
            // Throws if the list is empty or the index has passed the end, so Play needs a
            // non-empty asset.
            return answers[this.currentQuestionIndex];
        }
    }

    private void DoOnCorrect()
    {
        this.currentQuestionIndex++;
        if (this.answers.Count <= this.currentQuestionIndex)
        {
            MainSceneHandler.Instance.RemoveEventHandler(this);

            MainSceneHandler.Instance.PlayCutscene(Sc001CutScenes.CUTSCENE_001_007, null);
        }
        else
        {
            ShowQuestion();
        }
    }

    private void DoOnIncorrect()
    {
        // With AllowedIncorrect 4 the bar goes 1, 0.75, 0.5, 0.25, 0, so the fourth wrong choice
        // fails. With 0, the step is infinite and the first wrong choice fails.
        float newProgress = this.ReputationBar.Progress - 1f / this.AllowedIncorrect;
        MainSceneHandler.Instance.EnqueueActions(new ActionParametered[] { this.ReputationBar.SetProgressAction(this.ReputationBar.Progress - 1f / this.AllowedIncorrect) }, true, true);
  
        // The check uses the locally computed value, not the bar's Progress, which the enqueued
        // action changes.
        if (0f >= newProgress)
        {
            MainSceneHandler.Instance.RemoveEventHandler(this);
            MainSceneHandler.Instance.PlayCutscene(Sc001CutScenes.CUTSCENE_001_005, null);
        }
        else
        {
            ShowQuestion();
        }
    }

    /// <summary>
    /// Answer is the first run of characters that are neither whitespace nor "=". Everything after
    /// "=" is the question, including any leading spaces. "cat = gato" gives "cat" and " gato", and
    /// "big cat" gives only "big".
    /// </summary>
    private readonly Regex LINE_REGEX = new Regex(@"\s*(?<answer>[^\s=]+)(\s*=(?<question>.*))?");

    public void Load(string data)
    {
        this.answers.Clear();
        this.answerToQuestion.Clear();
        data = Regex.Replace(data, @"\r?\n", "\n");
        // Splitting on both \r and \n with empty entries removed drops blank lines.
        string[] lines = data.Split("\r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string line in lines){
            Match m = LINE_REGEX.Match(line);
            if(m.Success){
                string question = m.Groups["question"].Value;
                string answer = m.Groups["answer"].Value;
                if(!string.IsNullOrEmpty(question)){
                    // A repeated answer keeps the last question, yet it is added to the list
                    // twice.
                    this.answerToQuestion[answer] = question;
                }
                this.answers.Add( answer);
            }
        }
    }
}
