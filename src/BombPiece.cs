/// <summary>
/// Adds nothing to Piece; the piece manager holds one for createdByMatch.
/// </summary>
public class BombPiece : Piece {
}
