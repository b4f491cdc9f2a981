/*
 * One line of chat text, with its optional pinyin, lookup key, interactability and horizontal
 * alignment. The factories take either a key or a number that BabelConsts.Text maps to a key. They
 * fetch the scene's source- or target-language localizers from MainSceneHandler and pass them to
 * New, which looks the key up in both. The copy constructor duplicates all five properties.
 */
using System;

public class ChatTextData
{
  #region Constructors  

  public ChatTextData(
    string text,
    string pinyin = null,
    string id = null,
    bool interactable = false,
    ChatTextHAligh hAlign = ChatTextHAligh.LEFT)
  {
    Text = text;
    Pinyin = pinyin;
    Id = id;
    Interactable = interactable;
    HAlign = hAlign;
  }

  public ChatTextData(ChatTextData source)
  {
    Text = source.Text;
    Pinyin = source.Pinyin;
    Id = source.Id;
    Interactable = source.Interactable;
    HAlign = source.HAlign;
  }

  #endregion

  public string Id { get; set; }

  public string Text { get; set; }

  public string Pinyin { get; set; }

  public bool Interactable { get; set; }

  public ChatTextHAligh HAlign { get; set; }

  /// <summary>
  /// DEFAULT is an alias of LEFT with the same value, so RIGHT is 0 and both LEFT and DEFAULT are
  /// 1.
  /// </summary>
  public enum ChatTextHAligh { RIGHT, LEFT, DEFAULT = LEFT }

  public static ChatTextData NewAsSourceLanguage(int textNumber, bool interactable = false, ChatTextHAligh hAlign = ChatTextHAligh.LEFT)
  {
    return NewAsSourceLanguage(
      BabelConsts.Text[textNumber],
      interactable,
      hAlign);
  }

  public static ChatTextData NewAsTargetLanguage(int textNumber, bool interactable = false, ChatTextHAligh hAlign = ChatTextHAligh.LEFT)
  {
    return NewAsTargetLanguage(
      BabelConsts.Text[textNumber],
      interactable,
      hAlign);
  }

  public static ChatTextData NewAsSourceLanguage(string id, bool interactable = false, ChatTextHAligh hAlign = ChatTextHAligh.LEFT)
  {
    // Localizer index 0 supplies the text and index 1 the pinyin; both language factories use the
    // same split.
    var textLocalizer = MainSceneHandler.Instance.SceneConfig.GetLocalizer(SceneConfig.LanguageLocalizer.SourceLanguage, 0);
    var pinyinLocalizer = MainSceneHandler.Instance.SceneConfig.GetLocalizer(SceneConfig.LanguageLocalizer.SourceLanguage, 1);

    return New(id, interactable, hAlign, textLocalizer, pinyinLocalizer);
  }

  public static ChatTextData NewAsTargetLanguage(string id, bool interactable = false, ChatTextHAligh hAlign = ChatTextHAligh.LEFT)
  {
    var textLocalizer = MainSceneHandler.Instance.SceneConfig.GetLocalizer(SceneConfig.LanguageLocalizer.TargetLanguage, 0);
    var pinyinLocalizer = MainSceneHandler.Instance.SceneConfig.GetLocalizer(SceneConfig.LanguageLocalizer.TargetLanguage, 1);

    return New(id, interactable, hAlign, textLocalizer, pinyinLocalizer);
  }

  private static ChatTextData New(string id, bool interactable, ChatTextHAligh hAlign, TextLocalizer textLocalizer, TextLocalizer pinyinLocalizer)
  {
    // When a localizer is missing, its field stays null. Text and pinyin are requested with
    // different not-found options, IfNotFoundKey and IfNotFoundNull.
    var text = textLocalizer == null ? null : textLocalizer.GetLocalized(id, TextLocalizer.LocalizationOption.IfNotFoundKey);
    var pinyin = pinyinLocalizer == null ? null : pinyinLocalizer.GetLocalized(id, TextLocalizer.LocalizationOption.IfNotFoundNull);
    // Only the first character is upper-cased, so "ni hao" becomes "Ni hao". The empty check
    // avoids indexing into an empty string.
    if(!string.IsNullOrEmpty(pinyin))
    {
      pinyin = pinyin[0].ToString().ToUpper() + pinyin.Substring(1);
    }
    return new ChatTextData(text, pinyin, id, interactable, hAlign);
  }
}
