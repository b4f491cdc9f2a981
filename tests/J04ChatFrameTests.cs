/*
 * Tests the chat frame: showing speakers, paging texts, Next and picked answers, expressions and
 * hiding. A listener records every scene event whole, so tests can check the event's data object
 * itself. The theory builds Say input from ';'-separated strings, then reads each page with Page
 * before calling Next.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static BabelConsts.CHARACTERS;

public class J04ChatFrameTests : GameTest
{
    private class Listener : ISceneEventHandler
    {
        public readonly List<SceneEvent> Heard = new List<SceneEvent>();

        public void HandleEvent(SceneEvent e)
        {
            Heard.Add(e);
        }
    }

    private static void Build()
    {
        Load("scene003", () => SceneKit.Scene<Sc000SceneConfig>(3));
    }

    [Fact]
    public void ChatShowsSpeakersPagesTextsAndPassesOnNextAndPicks()
    {
        Build();
        var listener = new Listener();
        Handler.AddEventHandler(listener);
        // The show action runs on enqueue, since the speaker names are checked before any frame
        // passes.
        Handler.EnqueueActions(new[] { new ActionParametered(null, Chat, new ChatFrameShowParameters(Jeremy, Receptionist, true)) });
        Assert.Equal("Jeremy", Chat.SpeakerL.Name.text);
        Assert.Equal("Receptionist", Chat.SpeakerR.Name.text);
        Assert.True(Chat.SpeakerL.Reputation.gameObject.activeSelf);
        Assert.False(Chat.SpeakerR.Reputation.gameObject.activeSelf);

        // Pinyin shows in parentheses after its text. "A // B" becomes two pages, pairing "a" with
        // A and "b" with B. The right-aligned text passes talking from the left face to the right.
        Chat.Say(new[] { new ChatTextData("Hi"), new ChatTextData("Ho", "hò"),
            new ChatTextData("A // B", "a // b", hAlign: ChatTextData.ChatTextHAligh.RIGHT) });
        Assert.Equal(new[] { "Hi", "Ho (hò)" }, Page());
        Assert.True(Chat.ShowNext.activeSelf);
        Assert.True(Chat.SpeakerL.Face.Talking.activeSelf);
        Assert.False(Chat.SpeakerR.Face.Talking.activeSelf);
        Next(20);
        Assert.Equal(new[] { "A (a)" }, Page());
        Assert.False(Chat.SpeakerL.Face.Talking.activeSelf);
        Next();
        Assert.Equal(new[] { "B (b)" }, Page());
        Next();
        // A Next past the last page closes the texts with an event whose data is
        // "_event_data_text_next_".
        Assert.Equal("_event_data_text_next_", listener.Heard.Last().EventData);

        Chat.SetExpression(ChatExpressions.Angry, ChatTextData.ChatTextHAligh.RIGHT);
        Assert.Equal(new[] { "Angry" }, Chat.SpeakerR.Face.Expressions.Where(face => face.activeSelf).Select(face => face.name));
        // An interactable text hides the Next arrow, and clicking it raises an event carrying this
        // same ChatTextData object.
        var question = new ChatTextData("Why?", null, "q", interactable: true);
        Chat.Say(question);
        Assert.False(Chat.ShowNext.activeSelf);
        Pick("Why?");
        Assert.Same(question, listener.Heard.Last().EventData);

        // The HIDE key deactivates the chat as soon as it is enqueued, with no frame run.
        Handler.EnqueueActions(new[] { new ActionParametered(null, Chat, ChatFrameBehaviour.ACTIONN_KEY.HIDE) });
        Assert.False(Chat.gameObject.activeSelf);
    }

    [Theory]
    // texts and pinyins split on ';', pages on '|', lines of a page joined by '+'
    [InlineData("X // Y // Z", "x", "X (x)|Y|Z")]
    [InlineData("A//B;C;D", "", "A|B|C+D")]
    [InlineData("A;B // C;D", "a", "A (a)|B|C|D")]
    public void SayPagesOnDoubleSlashesAndPairsPinyinByPosition(string texts, string pinyins, string pages)
    {
        Build();
        Chat.Show(new ChatFrameShowParameters(Jeremy));
        var pinyin = pinyins.Split(';');
        // An empty or missing pinyin becomes null, so in "A//B;C;D" with "" no text gets pinyin.
        Chat.Say(texts.Split(';').Select((text, i) => new ChatTextData(text, i < pinyin.Length && "" != pinyin[i] ? pinyin[i] : null)));
        var shown = new List<string>();
        // Reads one page more than the expected string has '|' marks, calling Next after each
        // read; "A|B|C+D" gives three reads.
        for (int i = 0; 1 + pages.Count(c => '|' == c) > i; ++i, Chat.Next())
            shown.Add(string.Join("+", Page()));
        Assert.Equal(pages, string.Join("|", shown));
    }
}
