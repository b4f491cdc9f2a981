using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class J20LockPuzzleTests : GameTest
{
    // The saved global achievements once the lock scored (global 9); the level load leaves no handler to ask.
    private static readonly string Scored = (1L << 9).ToString();

    private Sc005TokenBehaviour lockToken;
    private Sc005TokenBehaviour blocker;
    private Sc005BtnGoBackBehaviour back;

    // Tokens and target share z = 0: 2D collider bounds have no depth.
    private static Sc005TokenBehaviour Token(string name, float x, float y)
    {
        var token = SceneKit.Add<Sc005TokenBehaviour>(name);
        token.transform.position = new Vector3(x, y, 0);
        return token;
    }

    private void LoadPuzzle(float blockerY)
    {
        Load("scene005", () =>
        {
            SceneKit.Scene<Sc005SceneConfig>(5, "scene006", typeof(Sc005CutScenes));
            var puzzle = SceneKit.Add<Sc005Puzzle>("Puzzle");
            lockToken = Token("Lock", 0, 0);
            blocker = Token("Blocker", 2, blockerY);
            puzzle.Lock = lockToken.GetComponent<BoxCollider2D>();
            puzzle.Target = SceneKit.Add<BoxCollider2D>("Target");
            puzzle.Target.transform.position = new Vector3(4, 0, 0);
            puzzle.HorizontalTokens = new List<Sc005TokenBehaviour> { lockToken };
            puzzle.VerticalTokens = new List<Sc005TokenBehaviour> { blocker };
            back = SceneKit.Add<Sc005BtnGoBackBehaviour>("Back");
        });
    }

    /// <summary>
    /// Drags the token towards the pointer's end point in small moves, as the pointer travels,
    /// until the end point or a level load. The pointer runs ahead of the token, so only the press
    /// camera is known.
    /// </summary>
    private static void Drag(Sc005TokenBehaviour token, Vector3 to)
    {
        var from = token.transform.position;
        for (int step = 1; 10 >= step && token; step++)
        {
            token.OnDrag(new PointerEventData { position = ToScreen(Vector3.Lerp(from, to, step / 10f)), pressEventCamera = Camera.main });
            Frames();
        }
    }

    [Fact]
    public void LockDraggedOntoTheTargetScoresAndLeaves()
    {
        LoadPuzzle(blockerY: 3);

        Drag(lockToken, new Vector3(3.5f, 1, 0));
        RunUntil(() => "scene006" == Application.loadedLevelName, 10);

        Assert.Equal(Scored, PlayerPrefs.GetString("babels_0_achievement", "0"));
    }

    [Fact]
    public void TokensSlideOnTheirAxisAndStopAtOtherTokens()
    {
        LoadPuzzle(blockerY: 0);

        Drag(lockToken, new Vector3(2.5f, 1, 0));
        Assert.InRange(lockToken.transform.position.x, 0.5f, 1f);
        Assert.Equal(0f, lockToken.transform.position.y);

        Drag(blocker, new Vector3(5, 3, 0));
        Assert.Equal(2f, blocker.transform.position.x);
        Assert.Equal(3f, blocker.transform.position.y, 3);

        Click(back);
        Frames();
        Assert.Equal("scene006", Application.loadedLevelName);
        Assert.NotEqual(Scored, PlayerPrefs.GetString("babels_0_achievement", "0"));
    }
}
