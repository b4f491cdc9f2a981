/*
 * One keypad button. Init gives it a character and its keyboard, and a click sends that character
 * to the keyboard as a one-character string.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Sc002KeyBehaviour : MonoBehaviour, IPointerClickHandler
{
    public Text Text;

    public char Value { get; private set; }

    public Sc002KeyboardBehaviour Keyboard { get; private set; }

    /// <summary>
    /// Must be called before the first click, because OnPointerClick uses Keyboard.
    /// </summary>
    public void Init(Sc002KeyboardBehaviour keyboard, char value)
    {
        this.Value = value;
        this.Keyboard = keyboard;
        this.Text.text = value.ToString();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Keyboard.Add(Value.ToString());
    }
}
