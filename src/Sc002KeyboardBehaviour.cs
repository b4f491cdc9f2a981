/*
 * Spreads a fixed set of 36 characters over its child key buttons and passes typed characters and
 * deletes on to the input row.
 */
using System;
using System.Collections;
using UnityEngine;

public class Sc002KeyboardBehaviour : MonoBehaviour
{
    private static string KEY_VALUES = "1234567890QWERTYUIOPASDFGHJKLZXCVBNM";

    public Sc002InputBehaviour Input;

    public void Add(string value)
    {
        this.Input.Add(value);
    }

    public void Delete()
    {
        this.Input.Delete();
    }

    private void Awake()
    {
        // Characters are matched to keys in the order GetComponentsInChildren returns them. The
        // loop stops when either runs out, so any extra keys stay uninitialised.
        using (CharEnumerator chars = KEY_VALUES.GetEnumerator())
        {
            IEnumerator keys = this.GetComponentsInChildren<Sc002KeyBehaviour>().GetEnumerator();
            while (chars.MoveNext())
            {
                if (!keys.MoveNext())
                {
                    break;
                }
                Sc002KeyBehaviour key = keys.Current as Sc002KeyBehaviour;
                key.Init(this, chars.Current);
            }
        }
    }
}
