/*
 * Drives an animated elevator that opens and closes in response to scene actions, plays a cutscene
 * when clicked while open, and plays another when the fixed puzzle item is dropped on it. Its
 * initial open state comes from achievements checked in Start. An OPEN action keeps its completion
 * callback until the scene reports that the open animation has finished.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Animator))]
public class Sc008ElevatorBehaviour : MonoBehaviour, 
			ISceneEventHandler, IActionParametered, IPointerClickHandler {

	private const string ANIMATION_OPEN = "elevator_open";
	private const string ANIMATION_CLOSE = "elevator_close";
	
	public enum ACTIONS_KEY {OPEN, TO_PUZZLE, CLOSE};

	private const int ACHIEVEMENT_ID_OPEN = (int)BabelConsts.ACHIEVEMENTS.SC008_GAME1;
	private const int ACHIEVEMENT_ID_FIXED = (int)BabelConsts.ACHIEVEMENTS.SC009_PUZZLE_FIXED;
	private const int ACHIEVEMENT_ID_FULL = (int)BabelConsts.ACHIEVEMENTS.SC008_PUZZLE_SENT;
	
	public string PuzzleLevel;

	public bool IsPuzzleAvailable{
		get{return MainSceneHandler.Instance.AchievementIsDone(ACHIEVEMENT_ID_OPEN);}
	}
	
	public bool IsPuzzleCompleted{
		get{return MainSceneHandler.Instance.AchievementIsDone(ACHIEVEMENT_ID_FIXED);}
	}
	
	public bool IsPuzzleSent{
		get{return MainSceneHandler.Instance.AchievementIsDone(ACHIEVEMENT_ID_FULL);}
	}
	
	private Animator animator;
	
	/// <summary>
	/// Set by OPEN and called from HandleEvent when the open animation finishes, so the action's
	/// caller waits for the animation.
	/// </summary>
	private Action<IEnumerable<ActionParametered>, bool> onFinish;

	private bool isOpen;

	/// <summary>
	/// Event data that is not pointer data is ignored.
	/// </summary>
	public void OnClick(BaseEventData eventData){
		
		PointerEventData pointerEventData = eventData as PointerEventData;
		if(pointerEventData != null){
			OnPointerClick(pointerEventData);
		}
	}
	
	public void OnPointerClick(PointerEventData eventData){
		
		// Clicks do nothing while the elevator is closed.
		if(isOpen){
			MainSceneHandler.Instance.PlayCutscene(
				Sc008CutScenes.CUTSCENE001,
				null
			);
		}		
	}
	
	public void DoIt(
			object sender, object data, 
			Action<System.Collections.Generic.IEnumerable<ActionParametered>,
					bool> onFinish){
		
		// The data must be a boxed ACTIONS_KEY, or the unboxing cast throws.
		ACTIONS_KEY key = (ACTIONS_KEY)data;
		
		switch(key){
		case ACTIONS_KEY.OPEN:
			isOpen = true;
			animator.Play(ANIMATION_OPEN);
			this.onFinish = onFinish;
			break;
		case ACTIONS_KEY.TO_PUZZLE:
			Application.LoadLevel(PuzzleLevel);
			break;
		case ACTIONS_KEY.CLOSE:
			isOpen = false;
			animator.Play(ANIMATION_CLOSE);
			// CLOSE reports completion at once through its own parameter instead of waiting for
			// the close animation.
			if(onFinish != null){
				onFinish(null, false);
			}
			break;
		}
	}

	public void StopAction(){}
	
	public void HandleEvent(SceneEvent theEvent)
	{
		if(AnimationEventsBehaviour.EVENT_ANIMATION_FINISH == theEvent.Key){
			string animationName = theEvent.EventData as string;
			// Only the open animation finishing completes a pending action.
			if(!string.IsNullOrEmpty(animationName) && 
				animationName == ANIMATION_OPEN &&
				onFinish != null){
				onFinish(null, false);
			}
		}else if(
			BabelConsts.EVENT_ITEM_DROP == theEvent.Key
		){
			
			DropEventParameters eventData = (DropEventParameters)theEvent.EventData;
			// ItemDroppedOn is checked for null because an item can be dropped onto nothing.
			bool hasDropPuzzleOnElevator =
				BabelConsts.ITEM.PUZZLE_FIXED == eventData.ItemDropped.Id &&
				null != eventData.ItemDroppedOn &&
				BabelConsts.ITEM.BAZAAR_ELEVATOR == eventData.ItemDroppedOn.Id;
			
			if(hasDropPuzzleOnElevator){
				MainSceneHandler.Instance.PlayCutscene(
					Sc008CutScenes.CUTSCENE010, null);
			}
		}
	}
	
	void Awake(){
		animator = GetComponent<Animator>();
	}
	
	void Start () {
		MainSceneHandler.Instance.AddEventHandler(this);
		// A sent puzzle takes priority, so the elevator stays closed even though the puzzle is
		// also available.
		if(IsPuzzleSent){
			isOpen = false;
		}else if(IsPuzzleAvailable){
			//open animation
			isOpen = true;
			// A normalized time of infinity starts the open animation at its end, so the elevator
			// appears already open.
			animator.Play(ANIMATION_OPEN, 0, Mathf.Infinity);
		}
	}
}
