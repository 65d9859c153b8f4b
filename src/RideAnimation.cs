/*
 * Each frame, sends the Horizontal input axis (-1 to 1) to the float "r" of this object's
 * Animator.
 */
using UnityEngine;

public class RideAnimation : MonoBehaviour {

	// Use this for initialization
	public Animator riderAnimation;
	void Start () {
		riderAnimation = GetComponent<Animator> ();
	}
	void Update () {
		float rider = Input.GetAxis("Horizontal");
		riderAnimation.SetFloat("r", rider);
	}

 

}
