/*
 * Runs a chat quiz built from a text asset of answer = question lines. Load takes the first line's
 * answer as the correct one and its question as the one to ask, then Play fills the reputation
 * bar, opens the chat, registers for scene events and shows the question with every answer. The
 * correct pick records the achievement and plays cutscene 005. A wrong pick switches the question
 * to the one paired with that answer and lowers reputation through cutscene 007. DoIt then asks
 * again, or closes the chat once reputation is below zero.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine;
using static BabelConsts;

public class Sc008Game001: ISceneEventHandler, IActionParametered {

	/// <summary>
	/// Captures a non-whitespace answer token, optional spaces, then '=' and the rest of the line
	/// as the question: "cat = What is it" gives answer "cat" and question " What is it", keeping
	/// the space after '='.
	/// </summary>
	private Regex LINE_REGEX = new Regex(@"\s*(?<answer>[^\s]+)\s*=(?<question>.*)");
	private Dictionary<string, string> responseToQuestion;
	private IList<string> answers;
	
	public Sc008Game001(TextAsset questionAnswer)
	{
		this.QuestionAnswer = questionAnswer;
		this.responseToQuestion = new Dictionary<string, string>();
		this.answers = new List<string>();
	}

	public TextAsset QuestionAnswer{ get; private set; }

	public void Play()
	{
		
		// Load must come first, since it sets currentQuestion and correctAnswer, which
		// ShowQuestion and HandleEvent read.
		this.Load(QuestionAnswer.text);
		var config = (Sc008SceneConfig)MainSceneHandler.Instance.SceneConfig;
		// Reset to full on every Play, so reputation lost in an earlier run does not carry over.
		this.ReputationBar.SetProgress(1.0f);
		MainSceneHandler.Instance.Chat.Show(new ChatFrameShowParameters(CHARACTERS.Jeremy, config.OldManSpeaker, false, true, true));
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
				// Picking the question line itself is ignored and leaves state unchanged.
				if (this.currentQuestion == id)
				{
				}
				else if (this.correctAnswer == id)
				{
					DoOnCorrect();
				}
				else
				{
					DoOnIncorrect(id);
				}
			}
		}
		else if(theEvent.EventData.Equals (EVENT_DATA_TEXT_NEXT))
		{
			this.ShowQuestion();
		}
	}

	public void DoIt (object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
	{
		// Progress starts at 1.0 and each wrong pick requests 0.3 less (0.7, 0.4, 0.1, then -0.2),
		// so the fourth wrong pick is the first that would fall below zero.
		if (0 > ReputationBar.Progress)
		{
			EndIncorrect();	
		}
		else
		{
			// Repeats the current question, which DoOnIncorrect has just switched to the question
			// paired with the wrong answer.
			var questionLine = ChatTextData.NewAsTargetLanguage(currentQuestion, false, ChatTextData.ChatTextHAligh.RIGHT);
			MainSceneHandler.Instance.Chat.Say(questionLine);
		}

        if (null != onFinish)
        {
            onFinish(null, false);
        }
	}

	public void StopAction ()
	{
	}

	/// <summary>
	/// Read through the chat's right speaker on every access, so it follows whichever speaker the
	/// frame holds.
	/// </summary>
	private ChatReputationBehaviour ReputationBar
	{
		get
		{
			return MainSceneHandler.Instance.Chat.SpeakerR.Reputation;
		}
	}
	
	private void ShowQuestion()
	{
		
		ICollection<ChatTextData> options = new LinkedList<ChatTextData> ();
		// The current question leads the list, right-aligned, followed by every loaded answer
		// left-aligned.
		options.Add(ChatTextData.NewAsTargetLanguage(currentQuestion, false, ChatTextData.ChatTextHAligh.RIGHT));
		foreach(var answer in answers)
		{
			options.Add(ChatTextData.NewAsTargetLanguage(answer, true, ChatTextData.ChatTextHAligh.LEFT));
		}
		MainSceneHandler.Instance.Chat.Say(options);
	}
	
	private void DoOnCorrect()
	{
		MainSceneHandler.Instance.AchievementSetDone(AchievementsConst.SC_008_GAME_001_DONE);
		MainSceneHandler.Instance.RemoveEventHandler(this);
		MainSceneHandler.Instance.Chat.Hide();
		MainSceneHandler.Instance.PlayCutscene(Sc008CutScenes.CUTSCENE005);
	}
	
	private void DoOnIncorrect(string response)
	{
		// The response must be a loaded answer; the dictionary indexer throws KeyNotFoundException
		// for any other id.
		currentQuestion = responseToQuestion [response];
		MainSceneHandler.Instance.PlayCutscene(Sc008CutScenes.CUTSCENE007, ReputationBar.SetProgressAction(ReputationBar.Progress - 0.3f));
	}
	
	private void EndIncorrect()
	{
		MainSceneHandler.Instance.RemoveEventHandler(this);
		MainSceneHandler.Instance.Chat.Hide();
	}

	public void Load(string data)
	{
		responseToQuestion.Clear();
		this.answers.Clear();
		currentQuestion = null;
		correctAnswer = null;
		// Turns CRLF into LF. The split then also drops blank lines, and lines without '=' fail
		// the regex and are skipped.
		data = Regex.Replace(data, "\\r?\\n", "\n");
		foreach (var line in data.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
		{
			var match = LINE_REGEX.Match(line);
			if(match.Success)
			{
				var question = match.Groups["question"].Value;
				var answer = match.Groups["answer"].Value;
				// A repeated answer keeps only its last question here but appears in answers once
				// per line.
				responseToQuestion[answer] = question;

				answers.Add(answer);
			}
		}

		// The first matching line is the correct pair. With no matching line, answers is empty and
		// this index throws.
		this.correctAnswer = answers[0];
		this.currentQuestion = responseToQuestion[this.correctAnswer];

		// Taken after correctAnswer is fixed, so the options' order comes from Suffle's result
		// while the correct answer stays the first line's.
		this.answers = this.answers.Suffle();
	}

	private string currentQuestion;
	private string correctAnswer;
}
