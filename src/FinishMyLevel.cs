/*
 * On click, sets createdByMatch on the six piece components of pieceManager, then asks GameManager
 * to check the whole board. DisableMatching clears the same six flags.
 */
using UnityEngine;

public class FinishMyLevel : MonoBehaviour {
	public GameManager gm;
	public GameObject pieceManager;
	

	public void DisableMatching(){
		pieceManager.GetComponent<NormalPiece>().createdByMatch = false;
		pieceManager.GetComponent<HorizontalPiece>().createdByMatch = false;
		pieceManager.GetComponent<VerticalPiece>().createdByMatch = false;
		pieceManager.GetComponent<BombPiece>().createdByMatch = false;
		pieceManager.GetComponent<SpecialFive>().createdByMatch = false;
		pieceManager.GetComponent<SpecialSix>().createdByMatch = false;
	
	}	
	void OnClick(){
		pieceManager.GetComponent<NormalPiece>().createdByMatch = true;
		pieceManager.GetComponent<HorizontalPiece>().createdByMatch = true;
		pieceManager.GetComponent<VerticalPiece>().createdByMatch = true;
		pieceManager.GetComponent<BombPiece>().createdByMatch = true;
		pieceManager.GetComponent<SpecialFive>().createdByMatch = true;
		pieceManager.GetComponent<SpecialSix>().createdByMatch = true;

		// The flags are set before the check, so it runs with them true. Nothing here resets them
		// afterwards; that is left to DisableMatching.
		gm.CheckTheWholeBboard();
	}

}
