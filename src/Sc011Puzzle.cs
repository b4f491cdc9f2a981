/*
 * Runs a series of token-placement boards once the Sc010 interview achievement is done. Start sets
 * boardIndex to -1 and calls NextBoard. NextBoard moves to the next board and either scatters its
 * tokens inside StartZone or, if SC011_DONE is already set, shows that board solved. Each token
 * reports PLACED to HandleEvent. When the board's last unplaced token is placed, NextBoard moves
 * on, and stepping past the last board sets SC011_DONE.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sc011Puzzle : MonoBehaviour, Sc011ITokenEventListener
{
    const int ACHIEVEMENT = (int)BabelConsts.ACHIEVEMENTS.SC011_DONE;

    public BoxCollider2D StartZone;
    public List<GameObject> Boards;

    int boardIndex;

    private HashSet<Sc011TokenBehaviour> tokensUnplaced = new HashSet<Sc011TokenBehaviour>();

    #region Sc011ITokenEventListener
    public void HandleEvent(Sc011TokeEventData eventData)
    {
        switch (eventData.EventType)
        {
            case Sc011TokeEventType.PLACED:
                // Remove returns false for a token already counted or not on the current board, so
                // a repeated PLACED event does nothing.
                if (tokensUnplaced.Remove(eventData.Token))
                {
                    eventData.Token.RemoveListener(this);
                    if (0 == tokensUnplaced.Count)
                    {
                        // False lays out the next board for play; e.g. with 3 boards, finishing
                        // index 2 makes boardIndex 3 and sets the achievement.
                        NextBoard(false);
                    }
                }
                break;
        }
    }

    #endregion

    #region MonoBehaviour

    void Start()
    {
        // SC010_GAME1 comes from the Sc010 interview; without it, the cutscene plays and no
        // board is set up.
        if (false == MainSceneHandler.Instance.AchievementIsDone((int)BabelConsts.ACHIEVEMENTS.SC010_GAME1))
        {
            MainSceneHandler.Instance.PlayCutscene(Sc011CutScenes.CUTSCENE001);
        }
        else
        {
            // Set to -1 so the first NextBoard lands on board 0.
            boardIndex = -1;

            bool solved = MainSceneHandler.Instance.AchievementIsDone(ACHIEVEMENT);
            // When the puzzle is already solved, only the first board is shown, with all its
            // tokens in place.
            NextBoard(solved);
        }
    }

    #endregion

    #region Private methods

    private void InitBoard(int index)
    {
        lock (tokensUnplaced)
        {
            tokensUnplaced.Clear();
            GameObject board = Boards[index];
            ShowBoard(index);

            // StartZone is switched on only while tokens are positioned, because
            // GetRandomStartPosition reads its collider bounds.
            StartZone.gameObject.SetActive(true);
            foreach (Sc011TokenBehaviour token in board.GetComponentsInChildren<Sc011TokenBehaviour>())
            {
                // Init takes the token's current position as its correct spot, so it must run
                // before the token is moved to a random start.
                InitToken(token);
                tokensUnplaced.Add(token);
            }
            StartZone.gameObject.SetActive(false);
        }
    }

    private void InitToken(Sc011TokenBehaviour token)
    {
        token.Init();
        token.AddListener(this);
        token.transform.position = GetRandomStartPosition();
    }

    private void NextBoard(bool solved)
    {
        ++boardIndex;
        // Past the last board, the puzzle counts as solved and SC011_DONE is set.
        if (Boards.Count <= boardIndex)
        {
            MainSceneHandler.Instance.AchievementSetDone(ACHIEVEMENT);
        }
        else if (solved)
        {
            ShowBoardSolved(boardIndex);
        }
        else
        {
            InitBoard(boardIndex);
        }
    }

    private void ShowBoard(int index)
    {
        // Activates only the board at index; an index outside the list hides every board.
        int idx = 0;
        foreach (GameObject board in Boards)
        {
            board.SetActive(index == idx);
            ++idx;
        }
    }

    private Vector2 GetRandomStartPosition()
    {
        Vector2 position = Vector2.zero;
        // An offset of -0.5 to 0.5 of the size keeps the point inside the box; e.g. center x 2
        // with width 4 gives x from 0 to 4.
        position.x = StartZone.bounds.center.x + (StartZone.bounds.size.x * UnityEngine.Random.Range(-0.5f, 0.5f));
        position.y = StartZone.bounds.center.y + (StartZone.bounds.size.y * UnityEngine.Random.Range(-0.5f, 0.5f));

        return position;
    }

    private void ShowBoardSolved(int index)
    {
        lock (tokensUnplaced)
        {
            tokensUnplaced.Clear();
            GameObject board = Boards[index];
            foreach (Sc011TokenBehaviour token in board.GetComponentsInChildren<Sc011TokenBehaviour>())
            {
                // Init(true) marks the token placed, so OnDrag and OnDrop ignore it, and no puzzle
                // listener is added.
                token.Init(true);
            }

            ShowBoard(index);
        }
    }
    #endregion
}
