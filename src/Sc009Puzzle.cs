/*
 * Runs a sequence of token puzzles, one board at a time. Each board's tokens are scattered inside
 * StartZone, and this object listens for every token's PLACED event. Once the last unplaced token
 * of a board is placed, the next board is shown. After the final board, CUTSCENE001 plays. Example
 * with two boards: Awake moves boardIndex from -1 to 0, clearing board 0 moves it to 1, and
 * clearing board 1 makes it 2, which is not below Boards.Count, so the cutscene plays.
 */
using System.Collections.Generic;

using UnityEngine;

public class Sc009Puzzle : MonoBehaviour, Sc009ITokenEventListener {
	#region fields
	public BoxCollider2D StartZone;
	public List<GameObject> Boards;

	private HashSet<Sc009TokenBehaviour> tokensUnplaced = new HashSet<Sc009TokenBehaviour>();

	private int boardIndex;
	#endregion

	#region publicMethods

	public void HandleEvent( Sc009TokeEventData eventData ) {
		switch ( eventData.EventType ) {
		case Sc009TokeEventType.PLACED:
			// remove placed
			if ( tokensUnplaced.Remove( eventData.Token ) ) {
				eventData.Token.RemoveListener( this );
				// if is last then next board
				if ( tokensUnplaced.Count == 0 ) {
					NextBoard();
				}
			}
			break;
		// default: nothing
		}
	}
	#endregion
	#region privateMethods

	private void Awake() {
		boardIndex = -1;
		NextBoard();
	}


	private void InitBoard( int index ) {
		lock ( tokensUnplaced ) {
			tokensUnplaced.Clear();

			GameObject board = Boards[index];
			ShowBoard( index );
			// StartZone is active only while start positions are drawn from its bounds.
			StartZone.gameObject.SetActive( true );
			foreach ( Sc009TokenBehaviour child in board.GetComponentsInChildren<Sc009TokenBehaviour>() ) {
				InitToken( child );
				this.tokensUnplaced.Add( child );
			}
			StartZone.gameObject.SetActive( false );
		}
	}

	private void InitToken( Sc009TokenBehaviour token ) {
        // Init records the token's authored position as its target. It must therefore run before
        // the token is moved to its random start.
        token.Init();
        token.AddListener( this );
		// Assigning a Vector2 to the position sets z to 0.
		token.transform.position = GetRandomStartPosition();
	}

	private void NextBoard() {
		boardIndex++;
		if ( Boards.Count <= boardIndex ) {
			MainSceneHandler.Instance.PlayCutscene( Sc009CutScenes.CUTSCENE001 );
		}
		else {
			this.InitBoard( boardIndex );
		}
	}

	private void ShowBoard( int index ) {
		int i = 0;
		foreach ( GameObject board in Boards ) {
			board.SetActive( index == i );
			i++;
		}
	}

	private Vector2 GetRandomStartPosition() {
		Vector2 res = Vector2.zero;
		// The center plus the size times a factor in [-0.5, 0.5] stays inside the bounds. Example:
		// center 4 and size 2 give an x between 3 and 5.
		res.x = StartZone.bounds.center.x + StartZone.bounds.size.x * Random.Range( -.5f, .5f );
		res.y = StartZone.bounds.center.y + StartZone.bounds.size.y * Random.Range( -.5f, .5f );

		return res;
	}
	#endregion
}
