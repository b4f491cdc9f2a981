/*
 * The robot clerk of the mailing scene turns the board's delivery results into cutscenes and runs
 * the board, serve and hand-over steps those cutscenes request. A wrong delivery counts a fail and
 * plays 004, or plays 003 and resets once MaxFails is reached. A right delivery stores the package
 * id and plays 005; the next click then plays 006 with that id, and a click with nothing stored
 * plays 002. Serve is the one step that does not finish at once: it waits for a scene event naming
 * the serve animation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

[RequireComponent(typeof (Animator))]
public class Sc012RobotBehaviour : MonoBehaviour, ISceneEventHandler, IActionParametered {

	private const int NOT_DELIVERED_PACKAGE = -1;
	private const string ANIMATION_SERVE = "mailing_serve";
	private const string ANIMATION_START = "start";

    public int MaxFails = 2;
	private int GivingPackacage = NOT_DELIVERED_PACKAGE;
	private int LastDeliveredPackage = NOT_DELIVERED_PACKAGE;
	public Sc012BoardBehaviour Backboard;
	public ChatReputationBehaviour Reputation;
    public ChatExpressionSwapperBehaviour EyesKO;
	private Animator Animator;
	public int Fails { get; private set; }

	private Action<IEnumerable<ActionParametered>, bool> onFinish;

	/// <summary>
	/// The stored id is cleared right after use, so each delivered package is handed over once and
	/// the next click reopens the board.
	/// </summary>
	public void OnPointerClick(BaseEventData eventData){
        object data = null;
        string cutscene = null;
        if(this.LastDeliveredPackage == Sc012RobotBehaviour.NOT_DELIVERED_PACKAGE)
        {
            cutscene = Sc012CutScenes.CUTSCENE002;
        }
        else
        {
            cutscene = Sc012CutScenes.CUTSCENE006;
            data = this.LastDeliveredPackage;
            this.LastDeliveredPackage = Sc012RobotBehaviour.NOT_DELIVERED_PACKAGE;
        }
        MainSceneHandler.Instance.PlayCutscene(cutscene, data);
	}

	public void DoIt (object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish){
		ACTION_KEYS action = (ACTION_KEYS)data;
		// With no callback there is nothing to call now, so the null is stored in its place.
		bool finishNow = null != onFinish;
		switch (action) {
		case ACTION_KEYS.Show:
			Backboard.Show ();
			break;
		case ACTION_KEYS.Hide:
			Backboard.Hide ();
			break;
		case ACTION_KEYS.Fail:
			break;
		case ACTION_KEYS.KO:
			EyesKO.StartSwapping(-1);
			break;
		case ACTION_KEYS.GiveItem:
			Animator.Play (ANIMATION_START, 0, 0f);
			break;
		case ACTION_KEYS.Serve:
			Animator.Play (ANIMATION_SERVE, 0, 0f);
			MainSceneHandler.Instance.AddEventHandler (this);
			finishNow = false;
			break;
		default:
			break;
		}
		if (finishNow) {
            onFinish(null, false);
		} else {
			this.onFinish = onFinish;
        }
    }

	public void StopAction ()
	{
	}



	/// <summary>
	/// Null means a wrong package. With MaxFails 2, the first miss sets Fails to 1 and plays 004;
	/// the second sets it to 2, plays 003, resets and returns true.
	/// </summary>
	public bool OnDeliver (int? deliveredPackage, float progress)
	{
		bool gameOver = false;
		if (deliveredPackage.HasValue) {
			DoOnDeliveryOk (deliveredPackage.Value, progress);
		} else if(DoOnDeliveryWrong()){
			gameOver = true;
			Reset ();
		}
		return gameOver;
	}

	public void HandleEvent (SceneEvent theEvent)
	{
		switch (theEvent.Key) {
		case BabelConsts.EVENT_TEXT:
			if (ANIMATION_SERVE.Equals (theEvent.EventData)) {
				DoOnFinish ();
			}
			break;
			
		default:
			break;
		}
	}

	private void Reset(){
		Fails = 0;
		Reputation.SetProgress (1);
	}

	void Awake(){
		Animator = GetComponent<Animator> ();
	}

    private void DoOnDeliveryOk(int deliveredPackage, float progress)
    {
		this.LastDeliveredPackage = deliveredPackage;
        MainSceneHandler.Instance.PlayCutscene(Sc012CutScenes.CUTSCENE005, progress);
    }

	private bool DoOnDeliveryWrong()
    {
		this.Fails = this.Fails + 1;
        bool gameOver = this.Fails >= this.MaxFails;
		string cutscene = gameOver ? Sc012CutScenes.CUTSCENE003 : Sc012CutScenes.CUTSCENE004;
        MainSceneHandler.Instance.PlayCutscene(cutscene, gameOver);
		return gameOver;
	}

	/// <summary>
	/// Clears the field before calling, so a callback that starts a new step can store its own
	/// callback without it being wiped.
	/// </summary>
	private void DoOnFinish(){
		if (null != onFinish) {
			Action<IEnumerable<ActionParametered>, bool> callback = onFinish;
			onFinish = null;
			callback (null, false);
		}
	}

	public enum ACTION_KEYS{Show, Hide, Fail, KO, Serve, GiveItem}
}
