/*
 * Tests the scene-eleven restore puzzle, which LoadPuzzle rebuilds with two boards of two tokens
 * each, recording each token's place as it is created. With global bit 15 saved (32768), the
 * tokens start away from their places and must be dropped near them board by board, and a reload
 * then shows the solved state. Without that bit Jeremy says "no data" and the tokens stay on their
 * places.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class J25RestorePuzzleTests : GameTest
{
    private Sc011Puzzle puzzle;
    /// <summary>
    /// LoadPuzzle fills these in board order, so indices 0 and 1 belong to board 0 and indices 2
    /// and 3 to board 1; places[i] is the position of tokens[i] at creation.
    /// </summary>
    private readonly List<Sc011TokenBehaviour> tokens = new List<Sc011TokenBehaviour>();
    private readonly List<Vector3> places = new List<Vector3>();

    [Fact]
    public void TokensSnapInBoardByBoardAndTheSolvedPuzzleShowsSolvedOnReturn()
    {
        PlayerPrefs.SetString("babels_0_achievement", (1L << 15).ToString());
        LoadPuzzle();
        Assert.NotEqual(places[0], tokens[0].transform.position);
        Assert.False(puzzle.Boards[1].activeSelf);

        // A drop 1.5 below the place is too far to snap, while one 0.5 to the right and 0.5 up
        // snaps exactly.
        Drop(tokens[0], places[0] + new Vector3(0, -1.5f, 0));
        Assert.False(tokens[0].Placed);
        Drop(tokens[0], places[0] + new Vector3(0.5f, 0.5f, 0));
        Assert.Equal(places[0], tokens[0].transform.position);
        Drop(tokens[1], places[1]);
        Assert.False(puzzle.Boards[0].activeSelf);
        Assert.True(puzzle.Boards[1].activeSelf);
        Drop(tokens[2], places[2]);
        Drop(tokens[3], places[3]);
        Assert.True(Handler.AchievementIsDone(17));

        // Reloading clears the lists first, so tokens and places then refer to the new scene's
        // objects.
        LoadPuzzle();
        Assert.True(puzzle.Boards[0].activeSelf);
        Assert.True(tokens[0].Placed);
        Assert.Equal(places[0], tokens[0].transform.position);
    }

    [Fact]
    public void WithoutTheInterviewDataJeremySaysHeHasNone()
    {
        LoadPuzzle();
        Frames(2);
        Assert.Equal(new[] { "no data" }, Page());
        Assert.Equal(places[0], tokens[0].transform.position);
    }

    private static void Drop(Sc011TokenBehaviour token, Vector3 at)
    {
        // The pointer has left the token, so only the press camera is known.
        var data = new PointerEventData { position = ToScreen(at), pressEventCamera = Camera.main };
        token.OnDrag(data);
        token.OnDrop(data);
        // Unlike the board-nine drag, a frame runs after each drop.
        Frames();
    }

    private void LoadPuzzle()
    {
        tokens.Clear();
        places.Clear();
        Load("scene011", () =>
        {
            var config = SceneKit.Scene<Sc011SceneConfig>(11, null, typeof(Sc011CutScenes));
            config.MainCharacter = SceneKit.Add<Sc011MainCharacterBehaviour>("Jeremy");
            puzzle = SceneKit.Add<Sc011Puzzle>("Puzzle");
            puzzle.StartZone = SceneKit.Add<BoxCollider2D>("StartZone");
            puzzle.StartZone.transform.position = new Vector3(0, -3, 0);
            puzzle.StartZone.size = new Vector2(6, 1);
            puzzle.Boards = new List<GameObject>();
            for (int board = 0; 2 > board; ++board)
            {
                puzzle.Boards.Add(new GameObject("Board" + board));
                // x takes the values 0 and 2, giving two tokens per board at y = 2.
                for (int x = 0; 4 > x; x += 2)
                {
                    var token = SceneKit.Add<Sc011TokenBehaviour>("Token", puzzle.Boards[board].transform);
                    token.transform.position = new Vector3(x, 2, 0);
                    tokens.Add(token);
                    places.Add(token.transform.position);
                }
            }
        });
    }
}
