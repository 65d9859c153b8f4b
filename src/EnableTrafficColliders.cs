/*
 * One second after Start, a delayed Invoke enables the box collider of every listed traffic car.
 */
using UnityEngine;

public class EnableTrafficColliders : MonoBehaviour {

	public BoxCollider[] trafficCars;
	void Start()
	{
		Invoke ("EnableBoxCollidersOfTrafficCars",    1f  );
	}

	void Update(){
	}

	void EnableBoxCollidersOfTrafficCars()
	{
		foreach (BoxCollider traffic in trafficCars) {
			traffic.enabled = true;
		}
	}
}
