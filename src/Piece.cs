using UnityEngine;

/// <summary>
/// What the six piece types share: on the board a piece has a colour; on the piece manager, createdByMatch
/// says whether the board check clears that type's runs.
/// </summary>
public class Piece : MonoBehaviour {
	public bool createdByMatch;
	public int colour;
}
