/*
 * Drag-and-drop puzzle token. OnDrag moves it with the pointer along its unlocked axes. OnDrop
 * raises PLACED when the token is released within AllowedDropDiff of the position recorded by
 * Init. The token listens to itself: on its own PLACED event it snaps to that position and sets
 * Placed, after which it ignores further drags and drops. Removals requested during dispatch are
 * queued and applied at the start of the next RaiseEvent, because changing the set inside its
 * foreach would throw.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;


public enum Sc009TokeEventType {
	PLACED
}

public class Sc009TokeEventData {
	public Sc009TokeEventData( Sc009TokeEventType eventType, Sc009TokenBehaviour token ) {
		this.EventType = eventType;
		this.Token = token;
	}
	#region publicProperties

	public Sc009TokeEventType EventType { get; private set; }

	public Sc009TokenBehaviour Token { get; private set; }
	#endregion
}

public class Sc009TokenBehaviour : MonoBehaviour, Sc009ITokenEventListener {
	#region fields
	/// <summary>
	/// Set by Init from the token's position at that moment. It is the target the token snaps to.
	/// </summary>
	public Vector3 CorrectPosition { get; private set; }
	public bool Placed { get; private set; }

	/// <summary>
	/// While dragging, a locked axis keeps its current coordinate. By default the token moves only
	/// in X and Y.
	/// </summary>
	public bool Zfreedom = false;
	public bool Xfreedom = true;
	public bool Yfreedom = true;
	/// <summary>
	/// Compared with the X and Y distance only, using a strict less-than.
	/// </summary>
	public float AllowedDropDiff = 1f;

	private HashSet<Sc009ITokenEventListener> eventListeners = new HashSet<Sc009ITokenEventListener>();
	private HashSet<Sc009ITokenEventListener> eventListenersToRemove = new HashSet<Sc009ITokenEventListener>();
	#endregion

	#region publicMethods

	public void Init() {
		this.CorrectPosition = this.transform.position;
		this.Placed = false;
		lock ( eventListeners ) {
			eventListeners.Clear();
			eventListeners.Add( this );
		}
	}

	public void OnDrag( BaseEventData data ) {
		PointerEventData pData = data as PointerEventData;
		if ( !Placed && pData != null ) {
			Vector3 dragPos = pData.pressEventCamera.ScreenToWorldPoint( pData.position );
			if ( !Xfreedom ) {
				dragPos.x = this.transform.position.x;
			}
			if ( !Yfreedom ) {
				dragPos.y = this.transform.position.y;
			}
			if ( !Zfreedom ) {
				dragPos.z = this.transform.position.z;
			}
			this.transform.position = dragPos;
		}
	}

	public void OnDrop( BaseEventData data ) {
		PointerEventData pData = data as PointerEventData;
		if ( !Placed && pData != null ) {
			Vector2 correctPosition = new Vector2( CorrectPosition.x, CorrectPosition.y );
			Vector2 currentPosition = this.transform.position;
			// Example: with the target at (0,0) and a release at (0.6,0.6), the distance is about
			// 0.85, below the default 1, so PLACED is raised.
			float distance = ( correctPosition - currentPosition ).magnitude;
			if ( distance < AllowedDropDiff ) {
				RaiseEvent( new Sc009TokeEventData( Sc009TokeEventType.PLACED, this ) );

			}
		}
	}

	public void HandleEvent( Sc009TokeEventData eventData ) {
		switch ( eventData.EventType ) {
		case Sc009TokeEventType.PLACED:
			if ( this == eventData.Token ) {
				this.transform.position = CorrectPosition;
				Placed = true;
				eventData.Token.RemoveListener( this );
			}
			break;
			// default: nothing
		}
	}

	public void AddListener( Sc009ITokenEventListener listener ) {
		lock ( eventListeners ) {
			eventListeners.Add( listener );
		}
	}
	/// <summary>
	/// Returns true whenever the listener is still registered, even if it was already queued for
	/// removal.
	/// </summary>
	public bool RemoveListener( Sc009ITokenEventListener listener ) {
		bool existed = false;
		lock ( eventListeners ) {
			lock ( eventListenersToRemove ) {
				if ( eventListeners.Contains( listener ) ) {
					existed = true;
					eventListenersToRemove.Add( listener );
				}
			}
		}
		return existed;
	}
	#endregion
	#region privateMethods

	void Awake() {

	}

	void Start() {

	}

	private void RaiseEvent( Sc009TokeEventData theEvent ) {
		lock ( eventListeners ) {
			lock ( eventListenersToRemove ) {
				// Queued listeners are dropped here, before dispatch, so they never receive this
				// event.
				foreach ( Sc009ITokenEventListener toRemove in eventListenersToRemove ) {
					eventListeners.Remove( toRemove );
				}
			}
			foreach ( Sc009ITokenEventListener eventListener in eventListeners ) {
				eventListener.HandleEvent( theEvent );
			}
		}
	}
	#endregion
}
