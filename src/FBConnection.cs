using UnityEngine;

/// <summary>
/// Component with no behaviour; both Unity callbacks are empty.
/// </summary>
public class FBConnection : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
	
}
