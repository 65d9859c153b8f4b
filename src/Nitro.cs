/*
 * Drains the fill image by 0.001 each frame while nitro is on, so the rate depends on frame rate
 * rather than time, and the fill clamps at 0. NitroButtonClicked turns draining on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Nitro : MonoBehaviour {
	public Image  fillImage;
	public GameObject nitroButton;
	// Use this for initialization
	void Awake () {
		fillImage.fillAmount = 1;
		nitroButton.SetActive (false);
		nitroButtonClicked = false;
	}
	
	void Start () {
 
	}
	bool nitroButtonClicked;
	void Update () {
		if (nitroButtonClicked) {
			fillImage.fillAmount -= 0.001f;
		}
		  
	}
	public void NitroButtonClicked (bool isNitro) {
		nitroButtonClicked = isNitro;
	}
}
