/*
 * Runs a matching quiz in the chat frame. Play parses the text asset into question and answer ids,
 * registers for scene events, and shows the first question with every loaded answer offered as a
 * shuffled choice. HandleEvent reacts to the chat text the player picks: the right answer advances
 * the quiz, and any other pick gets a fixed wrong-response reply. After the last question it
 * unregisters and plays CUTSCENE_001_002.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sc001Game001 : ISceneEventHandler
{
    /// <summary>
    /// Id of the reply shown after a wrong pick. When this text's own event comes back, HandleEvent
    /// shows the question again.
    /// </summary>
    private const string WRONG_RESPONSE = "01_REC_048";
    private Dictionary<string, string> questionToAnswer;
    /// <summary>
    /// questions and answers are parallel lists in file order, and every answer is offered as a
    /// choice for each question.
    /// </summary>
    private IList<string> questions;
    private IList<string> answers;
    /// <summary>
    /// The answer is the first run of non-blank characters before '='. Everything after '=' and the
    /// blanks that follow it becomes the question. For example, "01_A = 01_Q" gives the answer
    /// "01_A" and the question "01_Q".
    /// </summary>
    private Regex LINE_REGEX = new Regex(@"\s*(?<answer>[^\s]+)\s*=\s*(?<question>.*)");

    private int currentQuestionIndex;
    public Sc001Game001(TextAsset questionAnswer)
    {
        QuestionAnswer = questionAnswer;
        questionToAnswer = new Dictionary<string, string>();
        questions = new List<string>();
        answers = new List<string>();
        
        currentQuestionIndex = 0;
    }

    public TextAsset QuestionAnswer { get; private set; }


    public void Play()
    {
        // Play reloads the asset, so calling it again restarts from the first question. An asset
        // with no matching lines leaves questions empty, and ShowQuestion then throws when it
        // reads questions[0].
        Load(QuestionAnswer.text);
        MainSceneHandler.Instance.Chat.Show(new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Onega
                                              , showReputationL:false, showReputationR:false, showNext:true));

        MainSceneHandler.Instance.AddEventHandler(this);
        currentQuestionIndex = 0;
        ShowQuestion();
    }

    public void HandleEvent(SceneEvent theEvent)
    {
        if (BabelConsts.EVENT_TEXT == theEvent.Key)
        {
            ChatTextData chatTextData = theEvent.EventData as ChatTextData;
            string chatTextId = chatTextData?.Id;
            // The question bubble raises the same event, so its id is skipped rather than counted
            // as wrong. A null or empty id, which includes event data that is not ChatTextData,
            // shows the question again.
            if (!string.IsNullOrEmpty(chatTextId))
            {
                if (CurrentQuestion == chatTextId) { /* ignore the question text */ }
                else if (CurrentAnswer == chatTextId)
                {
                    DoOnCorrect();
                }
                else if (WRONG_RESPONSE == chatTextId)
                {
                    ShowQuestion();
                }
                else
                {
                    DoOnIncorrect();
                }
            }
            else
            {
                ShowQuestion();
            }   
        }
    }

    private void ShowQuestion()
    {
        MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
        IList<ChatTextData> randomAnswers = new List<ChatTextData>();
        foreach(string answer in answers)
        {
            randomAnswers.Add(ChatTextData.NewAsTargetLanguage(answer, true, ChatTextData.ChatTextHAligh.LEFT));
        }
        randomAnswers = CollectionsUtil.Suffle(randomAnswers);
        List<ChatTextData> bubbles = new List<ChatTextData>();
        bubbles.Add(ChatTextData.NewAsTargetLanguage(CurrentQuestion, false, ChatTextData.ChatTextHAligh.RIGHT));
        bubbles.AddRange(randomAnswers);
        MainSceneHandler.Instance.Chat.Say(bubbles);
    }

    private string CurrentQuestion
    {
        get
        {
            return questions[currentQuestionIndex];
        }
    }

    private string CurrentAnswer
    {
        get
        {
            // If the file repeats a question, this map keeps only the last answer given for that
            // question text.
            return questionToAnswer[CurrentQuestion];
        }
    }

    private void DoOnCorrect()
    {
        currentQuestionIndex++;
        // For example, with three questions the third correct pick makes the index 3, which ends
        // the quiz.
        if (questions.Count <= currentQuestionIndex)
        {
            MainSceneHandler.Instance.RemoveEventHandler(this);
            
            MainSceneHandler.Instance.PlayCutscene(Sc001CutScenes.CUTSCENE_001_002);
        }
        else
        {
            ShowQuestion();
        }
    }
    
    private void DoOnIncorrect()
    {
        // The index is left unchanged, so the same question comes back once the wrong-response
        // text returns through HandleEvent.
        MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Angry, ChatTextData.ChatTextHAligh.RIGHT);
        MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage(WRONG_RESPONSE, hAlign: ChatTextData.ChatTextHAligh.RIGHT));
    }

    public void Load(string data)
    {
        this.questions.Clear();
        this.questionToAnswer.Clear();
        this.answers.Clear();

        // CRLF pairs become LF, and splitting on both characters also breaks at a lone CR.
        // RemoveEmptyEntries drops blank lines, and lines the regex does not match are skipped.
        data = Regex.Replace(data, "\\r?\\n", "\n");
        foreach (string line in data.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
        {
            var m = LINE_REGEX.Match(line);
            if (m.Success)
            {
                var question = m.Groups["question"].Value;
                var answer = m.Groups["answer"].Value;

                this.questionToAnswer[question] = answer;
                this.questions.Add(question);
                this.answers.Add(answer);
            }
        }
    }
}
