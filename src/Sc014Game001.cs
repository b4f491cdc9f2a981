/*
 * A plain question mini-game driven by a text asset. Play loads the lines, opens the chat between
 * Jeremy and the receptionist, and asks the question along with the answer lines. Every EVENT_TEXT
 * event then swaps in the angry form of the question, empties the right speaker's reputation,
 * changes both expressions and asks again.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class Sc014Game001 : ISceneEventHandler
{
    private ChatTextData angryQuestion;
    private List<ChatTextData> texts = new List<ChatTextData>();

	public TextAsset QuestionAnswer { get; private set; }
	
	public Sc014Game001(TextAsset questionAnswer){
        QuestionAnswer = questionAnswer;
	}

	public void Play()
    {
        this.Load(this.QuestionAnswer.text);
		MainSceneHandler.Instance.Chat.Show (new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Receptionist, false, true, true));
		MainSceneHandler.Instance.AddEventHandler(this);
		MainSceneHandler.Instance.Chat.SpeakerL.SetExpression(ChatExpressions.Happy);
        this.ShowQuestion();
	}

	public void HandleEvent(SceneEvent theEvent){
		switch (theEvent.Key) {
		case BabelConsts.EVENT_TEXT:
            this.DoOnIncorrect();
            this.ShowQuestion();
			break;
		}
	}

    private void ShowQuestion()
    {
        MainSceneHandler.Instance.Chat.Say(this.texts);
    }

    private void DoOnCorrect()
    {
    }

    /// <summary>
    /// Replaces entry 0, so Load must have produced at least one line.
    /// </summary>
    private void DoOnIncorrect()
    {
        this.texts[0] = this.angryQuestion;
		MainSceneHandler.Instance.Chat.SpeakerR.Reputation.SetProgressAction(0).DoIt();
		MainSceneHandler.Instance.Chat.SpeakerR.SetExpression(ChatExpressions.Angry);
		MainSceneHandler.Instance.Chat.SpeakerL.SetExpression(ChatExpressions.Sad);
	}

	public void Load(string data)
	{
		this.texts.Clear();
		data = Regex.Replace(data, @"\r?\n", "\n");
		// Blank lines are dropped before counting, so they do not shift roles. For the lines Q,
		// Q!, A1 and A2, texts becomes Q, A1, A2 and the angry question becomes Q!.
		string[] lineSplits = data.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
		int counter = 0;
		foreach (string line in lineSplits)
		{
			ChatTextData text = null;
			if(counter == 0)
			{
				text = ChatTextData.NewAsTargetLanguage(line, false, ChatTextData.ChatTextHAligh.RIGHT);
			}else if(counter == 1){
                this.angryQuestion = ChatTextData.NewAsTargetLanguage(line, false, ChatTextData.ChatTextHAligh.RIGHT);
			}else{
				text = ChatTextData.NewAsSourceLanguage(line, true, ChatTextData.ChatTextHAligh.LEFT);
			}
			counter++;
			if(text != null)
			{
				this.texts.Add(text);
			}
		}
	}
}
