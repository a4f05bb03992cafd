/*
 * Destroys its own game object killTime seconds after it wakes.
 */
using UnityEngine;
using System.Collections;

public class KillSpecialFX : MonoBehaviour {
	public float killTime;
	void Awake(){
		StartCoroutine("KillInSeconds");
	}
	IEnumerator KillInSeconds(){
		yield return new WaitForSeconds(killTime);
		Destroy(gameObject);
	}
}
