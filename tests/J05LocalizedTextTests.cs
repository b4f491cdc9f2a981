/*
 * Tests localized text. Through scene001's language files, the chat shows a known source-language
 * key as its text with pinyin, and shows the other two keys as the keys themselves. TextLocalizer
 * parses "key = text" lines and answers a miss with the key or with null, as asked.
 */
using System.Linq;
using Xunit;

public class J05LocalizedTextTests : GameTest
{
    [Fact]
    public void ChatShowsTheSceneLanguageFilesTextWithCapitalisedPinyinOrTheKey()
    {
        Load("scene001", () => SceneKit.Scene<Sc000SceneConfig>(1));
        Chat.Show(new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy));
        Chat.Say(new[] { "01_REC_074", "01_REC_999" }.Select(id => ChatTextData.NewAsSourceLanguage(id))
            .Append(ChatTextData.NewAsTargetLanguage("01_REC_075")));
        Assert.Equal(new[] { "这是哪里？ (Zhè shì nǎ lǐ?)", "01_REC_999", "01_REC_075" }, Page());
    }

    [Theory]
    [InlineData(" A ", "x = y")]
    [InlineData("C", "second")]
    [InlineData("B", null)]
    [InlineData("x", null)]
    [InlineData(null, null)]
    public void LocalizerReadsKeyEqualsTextLinesAndAMissGivesTheKeyOrNull(string key, string text)
    {
        var localizer = new TextLocalizer();
        // " A " finds A with text "x = y", split at the first '=' only. "B" has no '=' and gives
        // nothing, and the later C line wins.
        localizer.Load("A = x = y\r\nB\n\nC=first\nC=second\n");
        Assert.Equal(text ?? key, localizer.GetLocalized(key, TextLocalizer.LocalizationOption.IfNotFoundKey));
        Assert.Equal(text, localizer.GetLocalized(key, TextLocalizer.LocalizationOption.IfNotFoundNull));
    }
}
