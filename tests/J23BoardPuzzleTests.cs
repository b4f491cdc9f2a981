/*
 * Drives the scene-nine board puzzle with two boards laid out by hand: the first has tokens at x =
 * -1 and 1, the second one token at 0, all at y = 2 above a start zone. Drag passes one pointer
 * position to OnDrag and then OnDrop without running frames, so each assertion sees the drop's
 * immediate result. The tests check that near drops snap into place and advance the boards, and
 * that far drops stay where they land.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class J23BoardPuzzleTests : GameTest
{
    private Sc009Puzzle puzzle;

    /// <summary>
    /// Two boards (two tokens, then one), their tokens laid at their solved places above a start
    /// zone along the bottom.
    /// </summary>
    private void LoadBoards()
    {
        Load("scene009", () =>
        {
            SceneKit.Scene<Sc009SceneConfig>(9, "scene008", typeof(Sc009CutScenes));
            puzzle = SceneKit.Add<Sc009Puzzle>("Puzzle");
            puzzle.StartZone = SceneKit.Add<BoxCollider2D>("StartZone");
            puzzle.StartZone.transform.position = new Vector3(0, -3, 0);
            // A 6 × 1 zone centred at (0, -3) spans y from -3.5 to -2.5, the range every
            // first-board token is expected in after loading.
            puzzle.StartZone.size = new Vector2(6, 1);
            puzzle.Boards = new List<GameObject> { Board(-1, 1), Board(0) };
        });
    }

    private static GameObject Board(params float[] tokenXs)
    {
        var board = new GameObject("Board");
        foreach (var x in tokenXs)
            SceneKit.Add<Sc009TokenBehaviour>("Token", board.transform).transform.position = new Vector3(x, 2, 0);
        return board;
    }

    private Sc009TokenBehaviour[] Tokens(int board)
    {
        return puzzle.Boards[board].GetComponentsInChildren<Sc009TokenBehaviour>();
    }

    /// <summary>
    /// A quick drag: the pointer is off the token, so only the press camera is known.
    /// </summary>
    private static void Drag(Sc009TokenBehaviour token, Vector3 world)
    {
        var data = new PointerEventData { position = ToScreen(world), pressEventCamera = Camera.main };
        token.OnDrag(data);
        token.OnDrop(data);
    }

    [Fact]
    public void TokensDroppedNearTheirPlacesSnapInAndTheLastBoardLoadsTheNextScene()
    {
        LoadBoards();
        var first = Tokens(0);
        foreach (var token in first)
        {
            Assert.InRange(token.transform.position.y, -3.5f, -2.5f);
            // Dropped 0.4 to the right of and 0.5 above its place, the token snaps exactly to
            // CorrectPosition.
            Drag(token, token.CorrectPosition + new Vector3(0.4f, 0.5f, 0));
            Assert.True(token.Placed);
            Assert.Equal(token.CorrectPosition, token.transform.position);
        }
        Assert.False(puzzle.Boards[0].activeSelf);
        Assert.True(puzzle.Boards[1].activeSelf);

        var last = Tokens(1)[0];
        Drag(last, last.CorrectPosition);
        // The last token solves the last board: achievement 25 is set and the level returns to
        // scene008, the scene's second argument.
        Assert.True(Handler.AchievementIsDone(25));
        RunUntil(() => "scene008" == Application.loadedLevelName);
    }

    [Fact]
    public void TokenDroppedFarFromItsPlaceStaysWhereItFell()
    {
        LoadBoards();
        var token = Tokens(0)[0];
        Drag(token, new Vector3(4, 0, 0));

        Assert.False(token.Placed);
        Assert.Equal(new Vector3(4, 0, 0), token.transform.position);
        Assert.True(puzzle.Boards[0].activeSelf);
    }
}
