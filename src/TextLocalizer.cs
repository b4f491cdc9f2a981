using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Key to text table read from lines of KEY=TEXT.
/// </summary>
public class TextLocalizer
{
  public enum LocalizationOption { IfNotFoundKey, IfNotFoundNull }

  private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

  /// <summary>
  /// Adds one entry per line (LF or CRLF), split at the first '=' with key and text trimmed, so
  /// texts may hold '='. Blank lines and lines without '=' are skipped; a repeated key keeps its
  /// last text.
  /// </summary>
  public void Load(string data)
  {
    if (data == null)
    {
      return;
    }
    foreach (string line in Regex.Split(data, @"\r?\n"))
    {
      int separator = line.IndexOf('=');
      if (separator < 0)
      {
        continue;
      }
      string key = line.Substring(0, separator).Trim();
      texts[key] = line.Substring(separator + 1).Trim();
    }
  }

  /// <summary>
  /// On a miss, IfNotFoundKey gives the key as passed and IfNotFoundNull gives null.
  /// </summary>
  public string GetLocalized(string key, LocalizationOption option)
  {
    string text = null;
    if (key != null && texts.TryGetValue(key.Trim(), out text))
    {
      return text;
    }
    return option == LocalizationOption.IfNotFoundKey ? key : null;
  }
}
