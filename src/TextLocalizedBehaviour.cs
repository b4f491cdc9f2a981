using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A text with an optional pinyin line, shown in two UI Texts.
/// </summary>
public class TextLocalizedBehaviour : MonoBehaviour
{
    public Text Text;

    /// <summary>
    /// Its object is hidden when there is no pinyin.
    /// </summary>
    public Text Pinyin;

    public float LineHeight = 30.0f;

    /// <summary>
    /// Shown size in characters (x: the longest line) and lines (y: text lines plus pinyin lines).
    /// </summary>
    public Vector2 Size { get; private set; }

    public void SetText(string text, string pinyin)
    {
        var hasPinyin = !string.IsNullOrEmpty(pinyin);

        Text.text = text;
        if (null != Pinyin)
        {
            Pinyin.text = hasPinyin ? pinyin : string.Empty;
            Pinyin.gameObject.SetActive(hasPinyin);
        }

        var columns = 0;
        var lines = CountLines(text, ref columns);
        if (hasPinyin  &&  null != Pinyin)
            lines += CountLines(pinyin, ref columns);

        Size = new Vector2(columns, lines);
    }

    public float GetHeight()
    {
        return Size.y * LineHeight;
    }

    private static int CountLines(string text, ref int columns)
    {
        if (string.IsNullOrEmpty(text))
            return 0;

        var lines = text.Split('\n');
        foreach (var line in lines)
            columns = System.Math.Max(columns, line.TrimEnd('\r').Length);

        return lines.Length;
    }
}
