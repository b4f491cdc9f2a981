/*
 * Runs a single multiple-choice question in the chat frame. The asset's first non-blank line is
 * the question id, the second is the correct answer, and any further lines are wrong choices. Play
 * loads the asset, registers for scene events and shows the question with all choices shuffled. A
 * correct pick unregisters the handler and plays CUTSCENE_001_003, any other pick shows a fixed
 * wrong-response text, and a next event shows the question again.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sc001Game002 : ISceneEventHandler
{
    private static string WRONG_RESPONSE = "01_REC_051";
    private IList<ChatTextData> answers;
    /// <summary>
    /// The question is shown as source-language text aligned left, whereas Sc001Game001 shows its
    /// question as target-language text on the right.
    /// </summary>
    private ChatTextData questionText;
    private string answer;
    private string question;
    
    public Sc001Game002(TextAsset questionAnswer)
    {
        QuestionAnswer = questionAnswer;
        answers = new List<ChatTextData>();
    }

    public TextAsset QuestionAnswer { get; private set; }
    
    public void Play()
    {
        Load(QuestionAnswer.text);
        MainSceneHandler.Instance.Chat.Show(new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Onega
                                              , showReputationL:false, showReputationR:false, showNext:true));
        
        MainSceneHandler.Instance.AddEventHandler(this);
        ShowQuestion();
    }

    public void HandleEvent(SceneEvent theEvent)
    {
        // Events are recognised by the type of their data rather than by the EVENT_TEXT key. Data
        // that is not ChatTextData is compared with EVENT_DATA_TEXT_NEXT, which brings the
        // question back.
        if (theEvent.EventData is ChatTextData)
        {
            ChatTextData chatTextData = theEvent.EventData as ChatTextData;
            string chatTextId = chatTextData?.Id;
            if (!string.IsNullOrEmpty(chatTextId))
            {
                if (question == chatTextId) { /* ignore the question text */ }
                else if (answer == chatTextId)
                {
                    DoOnCorrect();
                }
                else
                {
                    DoOnIncorrect();
                }
            }
        }
        else if(theEvent.EventData.Equals(BabelConsts.EVENT_DATA_TEXT_NEXT))
        {
            ShowQuestion();
        }
    }

    private void ShowQuestion()
    {
        MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Neutral, ChatTextData.ChatTextHAligh.RIGHT);
        // The choices are reshuffled on every display, although Load has already shuffled them
        // once.
        answers = CollectionsUtil.Suffle(answers);
        List<ChatTextData> bubbles = new List<ChatTextData>();
        bubbles.Add(questionText);
        bubbles.AddRange(answers);
        MainSceneHandler.Instance.Chat.Say(bubbles);

    }

    private void DoOnCorrect()
    {
        MainSceneHandler.Instance.RemoveEventHandler(this);
        
        MainSceneHandler.Instance.PlayCutscene(Sc001CutScenes.CUTSCENE_001_003);
    }
    
    private void DoOnIncorrect()
    {
        MainSceneHandler.Instance.Chat.SetExpression(ChatExpressions.Angry, ChatTextData.ChatTextHAligh.RIGHT);
        MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage(WRONG_RESPONSE, hAlign: ChatTextData.ChatTextHAligh.RIGHT));
    }

    public void Load(string data)
    {
        answers.Clear();

        // For example, the lines Q, A, B and C give the question Q, the correct answer A, and the
        // choices A, B and C.
        data = Regex.Replace(data, "\\r?\\n", "\n");
        var lineEnumerator = data.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).GetEnumerator();
        if (lineEnumerator.MoveNext())
        {
            question = (string)lineEnumerator.Current;
            if (lineEnumerator.MoveNext())
            {
                answer = (string)lineEnumerator.Current;
                answers.Add(ChatTextData.NewAsTargetLanguage(answer, true, ChatTextData.ChatTextHAligh.LEFT));
                while (lineEnumerator.MoveNext())
                {
                    answers.Add(ChatTextData.NewAsTargetLanguage((string)lineEnumerator.Current, true, ChatTextData.ChatTextHAligh.LEFT));    
                }                
            }
        }

        answers = CollectionsUtil.Suffle(answers);

        // questionText is rebuilt only when a question line was read.
        if (question != null)
        {
            questionText = ChatTextData.NewAsSourceLanguage(question, hAlign: ChatTextData.ChatTextHAligh.LEFT);
        }
    }
}
