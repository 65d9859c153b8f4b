/*
 * Writes "Colliding" to the console each time a collision with this object begins.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour {

	void Start()
	{
	}

	void OnCollisionEnter(Collision collision)
	{
		print ("Colliding");
	}

	void Update(){
	}
}
