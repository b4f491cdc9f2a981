/*
 * Walks through the scene-ten meeting room: the sign, the falling paper, the door, the interview
 * game and the false wall. LoadRoom builds each object at its own x, sets up Game1 with short
 * question ids and a limit of two questions, and adds a back board with one clickable person per
 * interview record. The tests drive dialogue through Page, Pick and Next and check achievements,
 * inventory and level names. Ask clicks a person and gives the chat three frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J24MeetingRoomTests : GameTest
{
    private Sc010SceneConfig config;
    private Sc010BackBoardItemBehaviour[] people;

    [Fact]
    public void SignPaperTalkFallPickThenTheDoor()
    {
        LoadRoom();
        Click(config.Sign);
        RunUntil(() => Handler.AchievementIsDone(10));
        Assert.True(Handler.Persistent.Owned(BabelConsts.ITEM.SIGN_DOOR4));
        Assert.False(config.Sign.gameObject.activeSelf);

        Click(config.Paper);
        RunUntil(() => Page().Contains("02_MEE_001"));
        Next();
        Assert.Equal(new[] { "02_MEE_002" }, Page());
        Next();
        // The paper talk runs 001, 002, 003; at 003 achievement 11 is set and the paper's animator
        // is in paper_falls, and a second click later picks the paper up as PAPER_WET.
        RunUntil(() => Page().Contains("02_MEE_003"));
        Assert.True(Handler.AchievementIsDone(11));
        Assert.Equal("paper_falls", config.Paper.GetComponent<Animator>().CurrentState);
        Next();
        Assert.Empty(Page());

        Click(config.Paper);
        RunUntil(() => Handler.Persistent.Owned(BabelConsts.ITEM.PAPER_WET));
        Assert.True(Handler.AchievementIsDone(12));
        Assert.False(config.Paper.gameObject.activeSelf);

        config.Door01.OnClick(null);
        RunUntil(() => "scene011" == Application.loadedLevelName);
    }

    [Fact]
    public void InterviewsCollectTheDataThenTheChatCloses()
    {
        LoadRoom();
        Ask(people[0]);
        // Each interview opens with the five question ids that Game1 was given.
        Assert.Equal(new[] { "Q_NAME", "Q_AGE", "Q_COUNTRY", "Q_HELLO", "Q_BYE" }, Page());
        Pick("Q_NAME");
        Assert.Equal(new[] { "NAME_1" }, Page());
        Next();
        Pick("Q_BYE");
        Assert.Empty(Page());

        Ask(people[1]);
        Pick("Q_COUNTRY");
        Next();
        // Person 1's requested COUNTRY_2, added to person 0's NAME_1, reaches the expected count
        // of 2, which sets achievement 15 and shows "data achieved".
        Assert.True(Handler.AchievementIsDone(15));
        Assert.Equal(new[] { "data achieved" }, Page());
        Next();
        Assert.Empty(Page());

        // With the data complete, a later interview with person 0 only answers "enoughdata".
        Ask(people[0]);
        Assert.Equal(new[] { "enoughdata" }, Page());
        Next();
        Assert.Empty(Page());
    }

    [Fact]
    public void OverTheQuestionLimitTheInterviewStartsOver()
    {
        LoadRoom();
        Ask(people[1]);
        Pick("Q_COUNTRY");
        // One requested answer makes the count 1; the second question, Q_AGE, reaches QuetionsMax
        // = 2 without new data, so the reply is "no memory" and both counters drop back to 0.
        Assert.Equal(1, config.Game1.RetrievedDataCount);
        Next();
        Pick("Q_AGE");
        Next();
        Assert.Equal(new[] { "no memory" }, Page());
        Assert.Equal(0, config.Game1.RetrievedDataCount);
        Assert.Equal(0, config.Game1.QuestionsCount);
        Next();
        Assert.Empty(Page());
        Assert.False(Handler.AchievementIsDone(15));
    }

    [Fact]
    public void TheMetalBarOpensTheFalseWall()
    {
        LoadRoom();
        // No scene here gives the bar, so the test hands it over.
        Handler.Persistent.Add(BabelConsts.ITEM.METAL_BAR);
        Frames();
        // Dropping the bar on the wall's position sets achievement 39, uses up the bar and hides
        // Wall; the wall then leads to scene012.
        DropItem(BabelConsts.ITEM.METAL_BAR, config.FalsWall.transform.position);
        RunUntil(() => Handler.AchievementIsDone(39));
        Assert.False(Handler.Persistent.Owned(BabelConsts.ITEM.METAL_BAR));
        Assert.False(config.FalsWall.Wall.activeSelf);

        Click(config.FalsWall);
        RunUntil(() => "scene012" == Application.loadedLevelName);
    }

    private static void Ask(Sc010BackBoardItemBehaviour person)
    {
        person.OnClick(null);
        Frames(3);
    }

    private void LoadRoom()
    {
        Load("scene010", () =>
        {
            config = SceneKit.Scene<Sc010SceneConfig>(10, null, typeof(Sc010CutScenes));
            config.MainCharacter = SceneKit.Walker(config).gameObject.AddComponent<Sc010MainCharacterBehaviour>();
            config.Door01 = Place<Sc010DoorBehaviour>("Door", -3);
            config.Door01.NextLevel = "scene011";
            config.Sign = Place<Sc010SignBehaviour>("Sign", 2);
            config.Paper = Place<Sc010PaperBehaviour>("Paper", 3);
            config.Paper.gameObject.AddComponent<Animator>().defaultState = "idle";
            config.OldmanBehaviour = Place<Sc010OldManBehaviour>("OldMan", 4);
            config.OldmanBehaviour.Root = new GameObject("OldManBody");
            config.FalsWall = Place<Sc010FalseWall>("FalseWall", 5);
            config.FalsWall.Wall = new GameObject("Wall");
            config.FalsWall.NextLevel = "scene012";

            var game = config.Game1 = SceneKit.Add<Sc010Game1>("Game1");
            // Both limits are 2, so one right answer from each person completes the data, while
            // two questions to one person hit the limit.
            game.QuetionsMax = 2;
            game.RetrievedDataExpected = 2;
            game.QuestionNameId = "Q_NAME";
            game.QuestionAgeId = "Q_AGE";
            game.QuestionCountryId = "Q_COUNTRY";
            game.QuestionHelloId = "Q_HELLO";
            game.QuestionByeId = "Q_BYE";
            game.ResponseHelloyId = "R_HELLO";

            // Both records share the last face in GameConfig; Last throws if the list is empty.
            var face = Object.FindObjectOfType<GameConfig>().Faces.Last();
            var board = SceneKit.Add<Sc010BackBoardBehaviour>("BackBoard");
            board.InterviwedData = new List<Sc010InterviewedData>
            {
                new Sc010InterviewedData { NameId = "NAME_1", AgeId = "AGE_1", CountryId = "COUNTRY_1", RequestedId = "NAME_1", Character = face },
                new Sc010InterviewedData { NameId = "NAME_2", AgeId = "AGE_2", CountryId = "COUNTRY_2", RequestedId = "COUNTRY_2", Character = face },
            };
            // One person is created per record, in list order, so people[0] pairs with NAME_1 and
            // people[1] with COUNTRY_2, as the tests assume.
            people = board.InterviwedData.Select(data =>
            {
                var person = SceneKit.Add<Sc010BackBoardItemBehaviour>("Person", board.transform);
                person.Sprite = person.gameObject.AddComponent<SpriteRenderer>();
                return person;
            }).ToArray();
        });
    }
}
