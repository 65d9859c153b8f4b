/*
 * Blinks two lens flares in turn. The blue one flashes twice for 0.1 seconds each, then 0.2
 * seconds later the red one does the same, and each coroutine starts the other at its end, so the
 * pattern repeats without stopping.
 */
using UnityEngine;
using System.Collections;

public class LensFlayerHandlerScript : MonoBehaviour {

    public LensFlare car1BL,car1RL;

	// Use this for initialization
	void Start () {
        StartCoroutine(blueLight());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator blueLight()
	{
		car1BL.enabled = true;
		yield return new WaitForSeconds(0.1f);
		car1BL.enabled = false;
		yield return new WaitForSeconds(0.1f);
		car1BL.enabled = true;
		yield return new WaitForSeconds(0.1f);
		car1BL.enabled = false;
		yield return new WaitForSeconds(0.2f);
		StartCoroutine(redLight());

	}

	IEnumerator redLight()
	{
		car1RL.enabled = true;
		yield return new WaitForSeconds(0.1f);
		car1RL.enabled = false;
		yield return new WaitForSeconds(0.1f);
		car1RL.enabled = true;
		yield return new WaitForSeconds(0.1f);
		car1RL.enabled = false;
		yield return new WaitForSeconds(0.2f);
		StartCoroutine(blueLight());

	}
}
