/*
 * Makes a barrier that plays a cutscene when clicked and can be told to disappear. On DISAPPEAR,
 * DoIt plays the animation, registers with MainSceneHandler and keeps the callback. HandleEvent
 * then waits for the animation's event before it deactivates the barrier, unregisters and reports
 * completion. If the achievement is already done, Start hides the barrier.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Animator))]
public class Sc001BarrierBehaviour :
	MonoBehaviour, ISceneEventHandler, IActionParametered, IPointerClickHandler {

	private const string ANIMATION_DISAPPEAR = "barrier_disappear";

	public enum ACTIONN_KEY {
		DISAPPEAR
	}

	private Animator animator;

	private System.Action<IEnumerable<ActionParametered>, bool> onFinish;

	public void DoIt(
		object sender,
		object data,
		System.Action<IEnumerable<ActionParametered>, bool> onFinish) {

		// The data argument must be a boxed ACTIONN_KEY, or this cast throws.
		ACTIONN_KEY key = (ACTIONN_KEY)data;
		bool isWaiting = false;

		switch (key)
		{
		case ACTIONN_KEY.DISAPPEAR:
			isWaiting = true;
			animator.Play(ANIMATION_DISAPPEAR);
			break;
		default:
			Debug.LogWarningFormat("Not implementd: {0}", key);
			break;
		}
		if (isWaiting)
		{
			// wait for animation
			MainSceneHandler.Instance.AddEventHandler(this);
			// The callback is held until HandleEvent sees the disappear animation's event.
			this.onFinish = onFinish;
		}
		else
		{
			// Keys with no waiting action report completion at once.
			onFinish(null, false);
		}
	}

	public void StopAction() {
	}

	public void HandleEvent(SceneEvent sceneEvent) {
		string actionKey = sceneEvent.EventData as string;
		// Only the event naming the disappear animation ends the wait. Other events are ignored,
		// and the handler stays registered.
		if (null != actionKey && ANIMATION_DISAPPEAR == actionKey)
		{
			gameObject.SetActive(false);
			MainSceneHandler.Instance.RemoveEventHandler(this);
			onFinish(null, false);
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		MainSceneHandler.Instance.PlayCutscene(Sc001CutScenes.CUTSCENE_001_010, null);
	}

	private void Awake() {
		animator = GetComponent<Animator>();
	}

	private void Start() {
		// NOTE: 배경 출력을 위한 StopAction에서, 첫 프레임에 SetActive(false)만으로
		// 바로 비활성화 되지 않을 때가 있음 ㅡㅡ;
		if (MainSceneHandler.Instance.AchievementIsDone((int)BabelConsts.ACHIEVEMENTS.SC001_GAME3))
		{
			gameObject.SetActive(false);
		}
	}
}
