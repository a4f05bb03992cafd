using UnityEngine;

public class GameManager : MonoBehaviour {

	public float score;
	public int onestarAward;
	public int twostarAward;
	public int threestarAward;
	public int scorePerPiece = 10;
	
	// The board as the scene lays it out, row after row of boardWidth cells; an empty cell holds null.
	public GameObject[] board;
	public int boardWidth;
	// Holds one component of each piece type; a type's createdByMatch says whether its runs are cleared.
	public GameObject pieceManager;
	public ScoreProgressBar scoreBar;
	
	/// <summary>
	/// Clears every row or column run of three or more pieces of one colour whose type is matching, and
	/// scores each cleared piece once, even where a row and a column run cross.
	/// </summary>
	public void CheckTheWholeBboard() {
		bool[] cleared = new bool[board.Length];
		int rows = board.Length / boardWidth;
		for (int r = 0; r < rows; r++) {
			MarkRuns(r * boardWidth, 1, boardWidth, cleared);
		}
		for (int c = 0; c < boardWidth; c++) {
			MarkRuns(c, boardWidth, rows, cleared);
		}
		for (int i = 0; i < board.Length; i++) {
			if (cleared[i]) {
				Destroy(board[i]);
				board[i] = null;
				score += scorePerPiece;
			}
		}
		scoreBar.UpdateBar();
	}
	
	void MarkRuns(int start, int step, int count, bool[] cleared) {
		int runStart = 0;
		for (int i = 1; i <= count; i++) {
			if (i < count && ColourAt(start + i * step) == ColourAt(start + runStart * step)) {
				continue;
			}
			if (i - runStart >= 3 && ColourAt(start + runStart * step) >= 0) {
				for (int j = runStart; j < i; j++) {
					cleared[start + j * step] = true;
				}
			}
			runStart = i;
		}
	}
	
	// The colour of a matching piece; -1 for an empty cell or a piece whose type is not matching.
	int ColourAt(int cell) {
		Piece piece = board[cell] ? board[cell].GetComponent<Piece>() : null;
		if (piece == null || !((Piece)pieceManager.GetComponent(piece.GetType())).createdByMatch) {
			return -1;
		}
		return piece.colour;
	}
}
