/*
 * Offers every non-blank line of the text asset as a choice and treats the last line as the
 * correct one. Any pick closes the chat and unregisters. A match then plays cutscene 012, while a
 * miss plays cutscene 011 with this object, whose DoIt registers again and shows the choices
 * again.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine;
using static BabelConsts;

public class Sc008GameKick: ISceneEventHandler, IActionParametered {
	
	private IList<string> answers;
	private string correctAnswer;
	private bool m_isHit;
	
	public Sc008GameKick(TextAsset questionAnswer)
	{
		this.QuestionAnswer = questionAnswer;
		this.answers = new List<string>();
		// Parsing in the constructor happens once per instance. An asset with no non-blank line
		// throws at the last-line index.
		Load(QuestionAnswer.text);
	}

	public TextAsset QuestionAnswer{ get; private set; }

	public void Play()
	{
		ShowQuestion();
	}

	public void HandleEvent(SceneEvent theEvent)
	{
		if(theEvent.EventData is ChatTextData)
		{
			var textData = theEvent.EventData as ChatTextData;
			var id = textData != null ? textData.Id : null;
			
			if (!string.IsNullOrEmpty(id)) {
				MainSceneHandler.Instance.Chat.Hide ();
				MainSceneHandler.Instance.RemoveEventHandler(this);
				
				// The comparison uses the raw last line, so a hit needs the chosen entry's Id to
				// equal that exact string.
				DoOnKick (this.correctAnswer == id);
			}
		}
	}
	
	private void ShowQuestion()
	{
		ICollection<ChatTextData> options = new LinkedList<ChatTextData> ();
		foreach(var answer in answers)
		{
			options.Add(ChatTextData.NewAsSourceLanguage(answer, true, ChatTextData.ChatTextHAligh.LEFT));
		}
		// Registering here means both Play and DoIt are listening before the options appear.
		MainSceneHandler.Instance.AddEventHandler(this);
		MainSceneHandler.Instance.Chat.Show(new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, BabelConsts.CHARACTERS.Common, false, false, false));
		MainSceneHandler.Instance.Chat.Say(options);
	}
	
	private void DoOnKick(bool isHit)
	{
		m_isHit = isHit;
		if (m_isHit)
		{
			DoCompletedGame ();
		}
		else
		{
			MainSceneHandler.Instance.PlayCutscene (Sc008CutScenes.CUTSCENE011, this);
		}
	}

	private void DoCompletedGame()
	{
		MainSceneHandler.Instance.PlayCutscene(Sc008CutScenes.CUTSCENE012);
	}

	public void DoIt (object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
	{
		MainSceneHandler.Instance.AddEventHandler(this);
		this.ShowQuestion();
        // onFinish runs as soon as the options are shown, not when the player picks.
        if (null != onFinish)
        {
            onFinish(null, false);
        }
	}

	public void StopAction ()
	{
	}

	private void Load(string data)
	{
		this.m_isHit = false;
		this.answers.Clear();
		correctAnswer = null;
		data = Regex.Replace(data, "\\r?\\n", "\n");
		foreach (var line in data.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
		{
				answers.Add(line);
		}
		
		this.correctAnswer = answers[answers.Count - 1];
	}
}
