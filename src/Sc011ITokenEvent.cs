using UnityEngine;

/// <summary>
/// Empty MonoBehaviour.
/// </summary>
public class Sc011ITokenEvent : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
