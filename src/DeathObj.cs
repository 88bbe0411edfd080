/*
 * On enable, kicks the object up and to the right with a random 2D force.
 */
using UnityEngine;

public class DeathObj : MonoBehaviour {
	
	private float Torque;
	
	void OnEnable()
	{
		gameObject.rigidbody2D.AddForce(new Vector2(Random.Range(100, 200), Random.Range(100, 200)));
	}
	
}
