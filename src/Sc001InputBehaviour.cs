/*
 * Collects typed characters for a code panel, shows them one per child Text slot and checks them
 * against Solution when Send is called. The panel state gates input: once it is OK, Add and Delete
 * stop changing the text.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Sc001InputBehaviour : MonoBehaviour {
	public Sc001PanelStateBehaviour PanelState;

    /// <summary>
    /// The comparison in Send is exact and case-sensitive, so the keyboard's values must produce
    /// these same characters.
    /// </summary>
    public string Solution = "5MEIR";

    private StringBuilder currentString = new StringBuilder();
    private readonly List<Text> texts = new List<Text>();

    public void Add(string value){
        if(this.EnabledInput && this.MaxLength > currentString.Length){
            currentString.Append(value);
            UpdateTexts();
        }
    }

    public void Delete(){
        if(EnabledInput && 0 < currentString.Length){
            // Shortening the builder by one drops the last character.
            currentString.Length --;
            UpdateTexts();
        }
		// Any delete, even one made with input locked or with nothing to remove, resets the panel
		// state to UNKNOWN.
		this.PanelState.State = Sc001PanelStateBehaviour.PanelState.UNKNOWN;
    }

    public void Send(){
		this.PanelState.State = this.Solution == this.currentString.ToString() ? Sc001PanelStateBehaviour.PanelState.OK : Sc001PanelStateBehaviour.PanelState.WRONG;
    }

	private bool EnabledInput{
		get{
			return Sc001PanelStateBehaviour.PanelState.OK != this.PanelState.State;
		}
	}
	/// <summary>
	/// Input can be no longer than the number of child slots found in Awake.
	/// </summary>
	private int MaxLength{
		get{
			return this.texts.Count;
		}
	}

    private void Awake(){
        // Slots are read in child order, which sets the left-to-right order of the shown
        // characters.
        for(int i = 0; this.transform.childCount > i; i ++){
            texts.Add(this.transform.GetChild(i).GetComponent<Text>());
        }
        UpdateTexts();
    }

    private void UpdateTexts(){
		using(var slots = texts.GetEnumerator())
		using(var chars = currentString.ToString().GetEnumerator()){
			while(slots.MoveNext()){
				// Slots past the typed text show a space, so deleting clears the last slot. With 5
				// slots and "AB", the slots show A, B and three spaces.
				var c = chars.MoveNext() ?  chars.Current : ' ';
				slots.Current.text = c.ToString();
			}	
		}
    }
}
