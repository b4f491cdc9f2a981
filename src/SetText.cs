/*
 * Fills three localized text components with the same Chinese phrase and pinyin in different
 * spacing and line breaks, then logs each resulting Size for comparison.
 */
using UnityEngine;

public class SetText : MonoBehaviour {
  public TextLocalizedBehaviour text1;
  public TextLocalizedBehaviour text2;
  public TextLocalizedBehaviour text3;

  void Start () {
    text1.SetText("1. 你好. 你 叫\n什么 名字"
      , "_ _ _ nǐ hǎo _ _ nǐ _ jiào _ shén me _ míng zì"
    );
    Debug.Log(text1.Size);
    text2.SetText("1. 你好. 你 叫 什么 名字"
      , "_ _ _ nǐ hǎo _ _ nǐ _ jiào _ shén me _ míng zì"
    );
    Debug.Log(text2.Size);
    text3.SetText("1.你好.你叫什么名字"
      , "_ _ nǐ hǎo _ nǐ jiào shén me míng zì"
    );
    Debug.Log(text3.Size);
	}
}
