using UnityEngine;

public interface Sc009ITokenEventListener {
	void HandleEvent( Sc009TokeEventData eventData );
}

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class Sc009ITokenEvent : MonoBehaviour {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
