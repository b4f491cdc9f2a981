/*
 * Runs a chat puzzle in which the entries built from the first two lines of the text asset must
 * both be picked. Load turns each line into a chat entry and records those two Ids in a set.
 * Picking a remaining Id removes it, any other pick only shows the options again, and once the set
 * is empty the chat closes and cutscene 018 plays. There is no penalty or failure path.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine;

public class Sc008GameChatRobot: ISceneEventHandler {

	private Regex LINE_REGEX = new Regex(@"\s*(?<answer>[^\s]+)\s*=(?<question>.*)");
	private Dictionary<string, string> responseToQuestion;
	private IList<ChatTextData> answers;
	private ICollection<string> correctAnswer;
	
	public Sc008GameChatRobot(TextAsset questionAnswer)
	{
		this.QuestionAnswer = questionAnswer;
		this.responseToQuestion = new Dictionary<string, string>();
		this.answers = new List<ChatTextData>();
		this.correctAnswer = new HashSet<string>();
	}

	public TextAsset QuestionAnswer{ get; private set; }

	public void Play()
	{
		
		this.Load(QuestionAnswer.text);
		MainSceneHandler.Instance.Chat.Show(new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, null, false, false, true));
		MainSceneHandler.Instance.AddEventHandler(this);
		ShowQuestion();
	}

	public void HandleEvent(SceneEvent theEvent)
	{
		if(theEvent.EventData is ChatTextData)
		{
			var textData = theEvent.EventData as ChatTextData;
			var id = textData != null ? textData.Id : null;
			
			if (!string.IsNullOrEmpty(id))
			{
				// An Id that has already been removed no longer counts, so picking the same
				// correct entry twice is treated as a wrong pick.
				if (this.correctAnswer.Contains (id))
				{
					this.correctAnswer.Remove (id);
					DoOnCorrect ();
				}
				else
				{
					DoOnIncorrect ();
				}
			}
		}
		else if(theEvent.EventData.Equals (BabelConsts.EVENT_DATA_TEXT_NEXT))
		{
			this.ShowQuestion();
		}
	}
	
	private ChatReputationBehaviour ReputationBar
	{
		get
		{
			return MainSceneHandler.Instance.Chat.SpeakerR.Reputation;
		}
	}
	
	private void ShowQuestion()
	{
		// Each showing replaces answers with Suffle's result, so the order can change between
		// showings.
		this.answers = this.answers.Suffle();
		MainSceneHandler.Instance.Chat.Say(this.answers);
	}
	
	private void DoOnCorrect()
	{
		// Zero means both correct entries have been picked; otherwise the options are shown again
		// for the remaining one.
		if (0 == this.correctAnswer.Count) {
			EndCorrect ();
		} else {
			DoOnIncorrect ();
		}
	}
	
	private void DoOnIncorrect()
	{
		ShowQuestion ();
	}
	
	private void EndCorrect()
	{
		MainSceneHandler.Instance.Chat.Hide();
		MainSceneHandler.Instance.RemoveEventHandler(this);
		MainSceneHandler.Instance.PlayCutscene (Sc008CutScenes.CUTSCENE018);
	}

	public void Load(string data)
	{
		responseToQuestion.Clear();
		this.answers.Clear();
		this.correctAnswer.Clear ();
		data = Regex.Replace(data, "\\r?\\n", "\n");
		List<string> lines = new List<string> ();
		foreach (var line in data.Split("\r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries))
		{
			lines.Add (line);
		}
		// mid is Count - 2, so this loop runs once, for the last line only, which becomes the
		// single source-language entry.
		for (int i = lines.Count - 1, mid = lines.Count - 2; mid < i; i--)
		{
			var answerChat = ChatTextData.NewAsSourceLanguage (lines [i], true, ChatTextData.ChatTextHAligh.LEFT);
			this.answers.Insert (0, answerChat);
		}
		// The remaining lines are inserted at the front from last to first, which keeps file
		// order: lines A, B, C, D give A, B, C as target-language entries followed by D.
		for (int i = lines.Count - 2; 0 <= i; i--) {
			var questionChat = ChatTextData.NewAsTargetLanguage (lines [i], true, ChatTextData.ChatTextHAligh.LEFT);
			this.answers.Insert (0, questionChat);
		}
		// Takes the Ids of the entries from the first two lines; with fewer than two lines this
		// index throws. Two equal Ids leave one element in the set, so a single pick then
		// finishes.
		for (int i = 0; 2 > i; i++) {
			this.correctAnswer.Add (this.answers [i].Id);
		}
	}
}
