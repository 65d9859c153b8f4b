/*
 * Loops four flame sprites on an Image, 0.03 seconds each, then hides it for 0.03 seconds. Each
 * pass ends by starting a fresh coroutine, giving a cycle of about 0.15 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlameAnimation : MonoBehaviour {

	public Sprite flame1;
	public Sprite flame2;
	public Sprite flame3;
	public Sprite flame4;
	public Image Flame;
	float time ;
	// Use this for initialization
	void Start () {
		time = 0.03f;
		StartCoroutine(Flaming());
	}

	IEnumerator Flaming()
	{
		yield return new WaitForSeconds(time);
		Flame.enabled = true;
		Flame.sprite = flame1;
		yield return new WaitForSeconds(time);
		Flame.sprite = flame2;
		yield return new WaitForSeconds(time);
		Flame.sprite = flame3;
		yield return new WaitForSeconds(time);
		Flame.sprite = flame4;
		yield return new WaitForSeconds(time);
		Flame.enabled = false;
		StartCoroutine(Flaming());
	}

	// Update is called once per frame
	void Update () {
	
	}
}
