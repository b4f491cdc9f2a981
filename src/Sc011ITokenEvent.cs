/*
 * Declares the PLACED token event kind and the listener interface for token events; the component
 * here has empty Start and Update.
 */
using UnityEngine;

public enum Sc011TokeEventType {
	PLACED
}

public interface Sc011ITokenEventListener {
	void HandleEvent(Sc011TokeEventData eventData);
}

public class Sc011ITokenEvent : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
