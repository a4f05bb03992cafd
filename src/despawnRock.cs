/*
 * Destroys this object during a physics step once it falls below y = -75 in world space.
 */
using UnityEngine;

public class despawnRock : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void FixedUpdate ()
	{
		if(gameObject.transform.position.y < -75f)
		{
			Destroy(gameObject);
		}
	}
}
