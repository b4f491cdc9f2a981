/*
 * Holds the typed code for the second scene's keypad and shows it in a row of Text slots, one slot
 * per child object. Add and Delete edit the code only while the panel is not OK. Every change
 * rewrites all slots and sets the panel state: UNKNOWN while the row is not full, then OK or WRONG
 * by comparing the code with SOLUTION. Once the state is OK, further input is ignored.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Sc002InputBehaviour : MonoBehaviour
{
    private const string SOLUTION = "5MEIR";

    private StringBuilder currentString = new StringBuilder();
    private List<Text> texts = new List<Text>();
    public Sc002PanelStateBehaviour PanelState;

    public void Add(string value)
    {
        if (this.EnabledInput && this.MaxLength > this.currentString.Length)
        {
            this.currentString.Append(value);
            UpdateTexts();
        }
    }

    public void Delete()
    {
        if (this.EnabledInput && 0 < this.currentString.Length)
        {
            this.currentString.Length--;
            UpdateTexts();
        }
    }

    private bool EnabledInput { get { return Sc002PanelStateBehaviour.PanelState.OK != this.PanelState.State; } }

    /// <summary>
    /// The code can be as long as the number of child slots. With five children, at most five
    /// characters are accepted.
    /// </summary>
    private int MaxLength { get { return this.texts.Count; } }

    private void Awake()
    {
        for (int i = 0; transform.childCount > i; i++)
        {
            // Every child is expected to carry a Text component.
            texts.Add(transform.GetChild(i).GetComponent<Text>());
        }
        UpdateTexts();
    }

    private void UpdateTexts()
    {
        using (List<Text>.Enumerator slots = this.texts.GetEnumerator())
        {
            using (CharEnumerator chars = this.currentString.ToString().GetEnumerator())
            {

                while (slots.MoveNext())
                {
                    // Slots past the end of the typed code show a space. For example, "5ME" in
                    // five slots shows 5, M, E, blank, blank.
                    char c = chars.MoveNext() ? chars.Current : ' ';
                    slots.Current.text = c.ToString();
                }
            }
        }

        UpdatePanelState();
    }

    private void UpdatePanelState()
    {
        Sc002PanelStateBehaviour.PanelState panelState = Sc002PanelStateBehaviour.PanelState.UNKNOWN;

        // The code is judged only once it fills every slot. A shorter code stays UNKNOWN.
        if (this.MaxLength <= this.currentString.Length)
        {
            panelState = SOLUTION == this.currentString.ToString() ? Sc002PanelStateBehaviour.PanelState.OK : Sc002PanelStateBehaviour.PanelState.WRONG;
        }

        this.PanelState.State = panelState;
    }
}
