/*
 * A wall that opens with an item. While its achievement is not done, it listens for scene events,
 * and an item-drop event for METAL_BAR plays CUTSCENE009 with Dropped. That cutscene calls DoIt,
 * which grants the achievement, removes the item from persistent storage and hides the wall. A
 * click plays the same cutscene with GoIn once the achievement is done, which loads NextLevel.
 * Otherwise it plays with GoCloser, which only walks there.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

public class Sc010FalseWall : MonoBehaviour, ISceneEventHandler, IActionParametered, IPointerClickHandler {
	#region constants
	private const int Achievement = (int)BabelConsts.ACHIEVEMENTS.FALSE_WALL_REMOVED;
	private const BabelConsts.ITEM ExpectedItem = BabelConsts.ITEM.METAL_BAR;
	#endregion
	#region enums
	private enum FalseWallAction {
		Dropped,
		GoIn,
		GoCloser
	}
	#endregion
	#region fields
	public GameObject Wall;
	public string NextLevel;
	#endregion
	#region constructor
	#endregion
	#region publicMethods

	public void HandleEvent( SceneEvent theEvent ) {
		if ( BabelConsts.EVENT_ITEM_DROP.Equals( theEvent.Key ) ) {
			// Other event keys are ignored. For item drops, EventData is cast to
			// DropEventParameters, and the cast throws if it is anything else.
			DropEventParameters eventPars = (DropEventParameters) theEvent.EventData;
			if ( eventPars.ItemDropped.Id == ExpectedItem ) {
				MainSceneHandler.Instance.PlayCutscene( Sc010CutScenes.CUTSCENE009, FalseWallAction.Dropped );
			}
		}
	}

	public void DoIt( object sender, object data, System.Action<IEnumerable<ActionParametered>, bool> onFinish ) {
		FalseWallAction action = (FalseWallAction) data;

		switch ( action ) {
		case FalseWallAction.Dropped:
			GrantAchievement();
			break;
		case FalseWallAction.GoIn:
			this.GoIn();
			break;
		case FalseWallAction.GoCloser:
			break;
		}

		// Every action completes at once, GoCloser included.
		if ( onFinish != null ) {
			onFinish( null, true );
		}
	}

	public void OnPointerClick( PointerEventData eventData ) {
		FalseWallAction mode = Achieved ? FalseWallAction.GoIn : FalseWallAction.GoCloser;
		MainSceneHandler.Instance.PlayCutscene( Sc010CutScenes.CUTSCENE009, mode );
	}

	public void StopAction() {
	}
	#endregion
	#region privateProperties

	private bool Achieved {
		get {
			return MainSceneHandler.Instance.AchievementIsDone( Achievement );

		}

	}
	#endregion
	#region privateMethods

	private void Start() {
		if ( !Achieved ) {
			MainSceneHandler.Instance.AddEventHandler( this );
		}
		else {
			OnRemoved();
		}
	}

	private void OnRemoved() {
		// The wall is visible exactly while the achievement is not done. For that reason
		// GrantAchievement marks it done before calling this.
		this.Wall.SetActive( !Achieved );
	}

	private void GrantAchievement() {
		// Unregistering first stops further drops from starting the cutscene again.
		MainSceneHandler.Instance.RemoveEventHandler( this );

		MainSceneHandler.Instance.AchievementSetDone( Achievement );

		MainSceneHandler.Instance.Persistent.Remove( ExpectedItem );

		OnRemoved();

	}

	private void GoIn() {
		Application.LoadLevel( this.NextLevel );
	}
	#endregion
}
