/// <summary>
/// The only piece type Scenes.Level places on the board; otherwise plain Piece.
/// </summary>
public class NormalPiece : Piece {
}
