/*
 * Runs a receptionist that plays a glitch animation at random intervals and starts a cutscene when
 * clicked. Update accumulates time and starts the glitch once a random threshold between
 * GlitchMinTime and GlitchMaxTime is reached. It then polls the animator until that state is left,
 * and resets the timer. HandleEvent reacts only to string event data. The disappear event hides
 * the object and unregisters it before calling onFinish, while a text-next event only calls
 * onFinish.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Sc014ReceptionistBehaviour : MonoBehaviour, ISceneEventHandler, IPointerClickHandler {
	private const string ANIMATION_GLITCHING = "glitch";
	private const string ANIMATION_DISAPPEAR = "disappear";

	public float GlitchMinTime = 3f;
	public float GlitchMaxTime = 5f;
	public Sprite SpeakerPicture;
	public float nextProgress;

	private Animator animator;
	private float glitchTime;
	private float glitchTimeNext;
	private bool isGlitching;
	private bool isOn;
	private Action<IEnumerable<ActionParametered>, bool> onFinish;

	public bool IsGlitching {
		get{
			// Also reports true while isOn is false, so the object counts as glitching between
			// Awake and Start.
			return isGlitching || isOn == false;
		}
		private set {
			isGlitching = value;
		}
	}

	public void OnPointerClick(PointerEventData eventData) {	
		MainSceneHandler.Instance.PlayCutscene(Sc014CutScenes.CUTSCENE_001_001);
	}

	public void HandleEvent(SceneEvent sceneEvent) {
		string ev = sceneEvent.EventData as string;
		// Event data that is not a string is ignored.
		if(ev != null){
			if(ANIMATION_DISAPPEAR == ev){
				isOn = false;
				gameObject.SetActive(false);
				MainSceneHandler.Instance.RemoveEventHandler(this);
				onFinish(null, false);
			}
			else if(BabelConsts.EVENT_DATA_TEXT_NEXT == ev){
				onFinish(null, false);
			}
		}
	}

	// Use this for initialization
	void Awake () {
		animator = GetComponent<Animator>();
		// Draws the first threshold and zeroes the timer before any Update runs.
		GlitchEnded();
	}

	void Start () {
		isOn = true;
		gameObject.SetActive(isOn);
	}
	// Update is called once per frame
	void Update () {
		if(isOn){
			glitchTime += Time.deltaTime;
			if(!IsGlitching) {
				// Example: with GlitchMinTime 3, GlitchMaxTime 5 and a drawn threshold of 4.2, the
				// glitch starts on the first frame where glitchTime reaches 4.2. The GlitchMaxTime
				// test caps the wait at 5 seconds.
				if(glitchTime >= GlitchMinTime) {
					if(ShouldStartGlitch() || glitchTime >= GlitchMaxTime) {
						StartGlitch();
					}
				}
			}
			else {
				// The glitch counts as ended once animator layer 0 is no longer in the glitch
				// state, compared by short name hash. Ending it resets the timer and draws a new
				// threshold.
				if(Animator.StringToHash(ANIMATION_GLITCHING) != animator.GetCurrentAnimatorStateInfo(0).shortNameHash) {
					GlitchEnded();
				}
			}
		}
	}

	private bool ShouldStartGlitch() {
		return glitchTimeNext <= glitchTime;
	}

	private void StartGlitch() {
		IsGlitching = true;
		animator.Play(ANIMATION_GLITCHING);
	}

	private void GlitchEnded() {
		IsGlitching = false;
		glitchTime = 0f;
		CalculateNextGlitchTime();
	}

	private void CalculateNextGlitchTime() {
		glitchTimeNext = UnityEngine.Random.Range(GlitchMinTime, GlitchMaxTime);
	}
}
