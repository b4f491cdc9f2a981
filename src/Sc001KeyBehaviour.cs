/*
 * One on-screen key that forwards its character to the keyboard and asks it to play the key sound
 * when clicked; the keyboard assigns its character and keyboard through Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sc001KeyBehaviour : MonoBehaviour
{
	public char Value;
	private AudioSource _audio;
	public Sc001KeyboardBehaviour Keyboard
	{
		get;
		private set;
	}

	public void Init(Sc001KeyboardBehaviour keyboard, char value)
	{
		this.Value = value;
		this.Keyboard = keyboard;
	}

	public void DoOnClick()
	{
		this.Keyboard.Add(this.Value.ToString());
		this.Keyboard.PlayKey();
	}

	void Awake()
	{
		this._audio = this.gameObject.AddComponent<AudioSource>();
	}
}
