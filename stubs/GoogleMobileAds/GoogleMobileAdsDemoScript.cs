// Stand-in for the Google Mobile Ads plug-in's demo script: shows no ad, prints that an
// interstitial was shown.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {

	public void ShowInterstitial () {
		print ("Interstitial shown");
	}
}
