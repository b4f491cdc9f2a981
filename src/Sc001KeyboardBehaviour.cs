/*
 * Relays key presses to the input panel and plays the click sound. In Awake it gives each child
 * key a character from KeyValues, matched in hierarchy order.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sc001KeyboardBehaviour : MonoBehaviour
{
    public Sc001InputBehaviour Input;
    public AudioClip KeySound;
    public AudioSource SourceSound;

    public string KeyValues = "1234567890QWERTYUIOPASDFGHJKLZXCVBNM";

    /// <summary>
    /// Add plays no sound itself; each key calls PlayKey after Add, while Delete plays it here.
    /// </summary>
    public void Add(string value)
    {
        Input.Add(value);
    }

    public void Delete()
    {
        Input.Delete();
        PlayKey();
    }

    public void PlayKey()
    {
        this.SourceSound.PlayOneShot(this.KeySound);
    }

    private void Awake()
    {
        // Pairing stops at whichever runs out first. With the 36 default characters and 30 keys,
        // the last 6 characters go unused; with more keys than characters, the extra keys keep
        // their inspector Value and no keyboard.
        using (var chars = KeyValues.GetEnumerator())
        {
            var keys = this.GetComponentsInChildren<Sc001KeyBehaviour>().GetEnumerator();
            while (chars.MoveNext())
            {
                if (!keys.MoveNext())
                {
                    break;
                }

                var keyScript = keys.Current as Sc001KeyBehaviour;
                keyScript.Init(this, chars.Current);
            }
        }
    }
}
