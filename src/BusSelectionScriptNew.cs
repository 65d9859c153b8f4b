/*
 * Runs a four-bus selection screen. currentBus (1 to 4) chooses which of Bus5 to Bus8 is shown,
 * and BusStatus reads the PlayerPrefs flag "Bus<n>Status" to show either the lock, buy button and
 * price, or none of them. Buying with in-game cash goes through BuyButtonClicked, which opens a
 * confirm dialog or a not-enough-cash dialog; the Yes handler saves the unlock flag and takes the
 * price from "UserCash". Owning the Soomla lifetime product unlocks buses 2 to 4 at once; this is
 * checked at Start, when the store finishes initializing, and on purchase. Selecting an unlocked
 * bus saves "SelectedBus", then timed Invokes show an interstitial and load the level.
 */
using UnityEngine;
using UnityEngine.UI;
public class BusSelectionScriptNew : MonoBehaviour {
	public Text cashText;
	public GameObject BuyButton,Locked;
	/// <summary>
	/// Indexed by busNumber - 2, so bus 2 uses busPrices[0] and bus 4 uses busPrices[2]; bus 1 has
	/// no entry because it is always free.
	/// </summary>
	public int [] busPrices;
	public Text BusPriceText;
	public GameObject BuyDialog,NotEnoughCashDialog;
	public GameObject leftButton, rightButton,VideoButton;

	public GameObject Bus5,Bus6,Bus7,Bus8;

	/// <summary>
	/// 1-based carousel index; bus n is displayed by object Bus(n+4), so 1 is Bus5 and 4 is Bus8.
	/// </summary>
	int currentBus;
	public GameObject unlockAll;
 
	/// <summary>
	/// Read in SelectButtonClicked and used by LoadLevel after the Invoke delays.
	/// </summary>
	int currentlevel;
	/// <summary>
	/// Subscribing here puts the handlers in place before Start calls SoomlaStore.Initialize.
	/// OnDestroy removes them so the static events stop calling into a destroyed screen.
	/// </summary>
	void Awake(){
		Soomla.Store.StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
 		Soomla.Store.StoreEvents.OnItemPurchased += onItemPurchased;
		cashText.text=" "+PlayerPrefs.GetInt ("UserCash");
	}
	void OnDestroy(){
		Soomla.Store.StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreInitialized;
		Soomla.Store.StoreEvents.OnItemPurchased -= onItemPurchased;
	}
	// Use this for initialization
	void Start () {
		
		// Starts on bus 1, which matches Bus5 being shown at the end of Start.
		currentBus = 1; 
		// The static flag keeps Initialize from running again while it stays set, even when this
		// scene is loaded again.
		if (!GameConstants.soomlaInit) {
			GameConstants.soomlaInit = true;
			Soomla.Store.SoomlaStore.Initialize (new SoomlaIAPScript ());
		}
		// Covers the case where the store is already initialized and the lifetime item is owned;
		// otherwise onSoomlaStoreInitialized makes the same check later.
		if (Soomla.Store.StoreInventory.GetItemBalance (SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)>0 && Soomla.Store.SoomlaStore.Initialized) {
			UnLockEveryThing ();
		}

		// Time.timeScale is global and survives scene loads, so it is set back to normal speed
		// here.
		Time.timeScale=1;
		HideAllBuses ();
		Bus5.SetActive (true);

	}
		 
	 
 
	/// <summary>
	/// Only starts the purchase; the unlock happens in onItemPurchased when the store reports
	/// success.
	/// </summary>
	public void unlockAllButtonClicked(){
		Soomla.Store.StoreInventory.BuyItem (SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID);
	}
	/// <summary>
	/// Marks buses 2 to 4 as owned; bus 1 needs no flag. It then refreshes the lock UI for the bus
	/// on show and hides the unlock-all button.
	/// </summary>
	public void UnLockEveryThing(){
		PlayerPrefs.SetInt ("Bus2Status", 1);
		PlayerPrefs.SetInt("Bus3Status", 1);
		PlayerPrefs.SetInt("Bus4Status", 1);
		BusStatus (currentBus);
		if (unlockAll)
			unlockAll.SetActive (false);
		else if (unlockAll != null) {
			GameObject.Find ("unlockall").SetActive (false);
		}
	}

	public void onItemPurchased( Soomla.Store.PurchasableVirtualItem pvi, string payload )
	{

		// Purchases of any other item are ignored here.
		if (pvi.ItemId.Equals(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID))
		{
			UnLockEveryThing ();
		}


	}
	public void onSoomlaStoreInitialized () {
		 
		// Handles a store that finishes initializing after Start has already run.
		if (Soomla.Store.StoreInventory.GetItemBalance (SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)>0) {
			UnLockEveryThing ();
		}
	}
	// Update is called once per frame
	void Update () {
		// Hiding the arrows at bus 1 and bus 4 keeps the carousel at its ends, so the wrap-around
		// branches in the click handlers are not reached through these buttons.
		if (currentBus == 1)
			leftButton.SetActive (false);
		else
			leftButton.SetActive (true);	
		if (currentBus == 4)
			rightButton.SetActive (false);
		else
			rightButton.SetActive (true);	
		// The video button is visible only while a rewarded ad is ready to play.
		if (UnityEngine.Advertisements.Advertisement.IsReady ("rewardedVideo")) {
			VideoButton.SetActive (true);
		}else {
			VideoButton.SetActive (false);
		}
	}

	public void BackButtonClicked () {
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play ();
		Application.LoadLevel ("LevelSelection");

	}
	/// <summary>
	/// Shows the bus before the current one, then steps the index down. For example, at 3 it shows
	/// Bus6 and currentBus becomes 2. BusStatus then updates the lock and price for the new bus.
	/// </summary>
	public void LeftButtonClicked () {
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play ();
		if(currentBus == 1){
			 
		} else if (currentBus == 2) {
			HideAllBuses ();
			Bus5.SetActive (true);
		}
		else if (currentBus == 3) {
			HideAllBuses ();
			Bus6.SetActive (true);
		}
		else if (currentBus == 4) {
			HideAllBuses ();
			Bus7.SetActive (true);
		}
		if (currentBus == 1) {
			currentBus = 4;
		}
		else
			currentBus--;	

		BusStatus (currentBus);
	}
	/// <summary>
	/// Clearing all four models first leaves exactly one visible after the SetActive that follows.
	/// </summary>
	void HideAllBuses(){
		Bus5.SetActive (false);
		Bus6.SetActive (false);
		Bus7.SetActive (false);
		Bus8.SetActive (false);
	}
	/// <summary>
	/// Shows the bus after the current one, then steps the index up. For example, at 2 it shows
	/// Bus7 and currentBus becomes 3.
	/// </summary>
	public void RightButtonClicked () {
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play ();
		if (currentBus == 1) {
			HideAllBuses ();
			Bus6.SetActive (true);
		}
		else if (currentBus == 2) {
			HideAllBuses ();
			Bus7.SetActive (true);
		}
		else if (currentBus == 3) {
			HideAllBuses ();
			Bus8.SetActive (true);
		}

		if (currentBus == 4) {
			currentBus = 1;
		}
		else
			currentBus++;	
		BusStatus (currentBus);
	}
 

	void Cheat () {
		for (int i = 1; i <= 4; i++) {
			PlayerPrefs.SetInt ("Bus" + i + "Status", 1);
		}
	}

	/// <summary>
	/// Bus 1 is always treated as unlocked. For other buses, flag 0 (also the default when the key
	/// is missing) shows the lock, buy button and a price such as busPrices[0] + "XP". Flag 1 hides
	/// them; any other value leaves the UI unchanged.
	/// </summary>
	void BusStatus (int busNumber) {
		
		if (busNumber ==1 ) {  
			 
			HideLockAndResetPriceAfterInApp ();

		} else if (busNumber != 1) { 
			int busStatus = PlayerPrefs.GetInt ("Bus" + busNumber + "Status");
			if (busStatus == 0) {
				Locked.SetActive (true);
				BuyButton.SetActive (true);
				BusPriceText.text = busPrices [busNumber - 2] + "XP";
			}
			else if (busStatus == 1) { 
				HideLockAndResetPriceAfterInApp ();
			}
		}
	} 
	void HideLockAndResetPriceAfterInApp () { 
		
		if (Locked) {
			Locked.SetActive (false);
		} else if (Locked != null) {
			GameObject.Find ("locked").SetActive (false);
		}
		if (BuyButton) {
			BuyButton.SetActive (false);
		} else if (BuyButton != null) {
			GameObject.Find ("Buy").SetActive (false);
		}
		//revert back price
		if (BusPriceText) {
			BusPriceText.text = string.Empty;
		} else if (BusPriceText != null) {
			GameObject.Find ("BusPrice").GetComponent<Text>().text=string.Empty ;
		}
	}


 	/// <summary>
 	/// Precondition: currentBus must be 2 to 4, because bus 1 would index busPrices[-1].
 	/// SelectButtonClicked only sends locked buses here, and bus 1 never counts as locked.
 	/// </summary>
 	public void BuyButtonClicked () {
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play ();
		int usercash = PlayerPrefs.GetInt ("UserCash");
		if (usercash >= busPrices [currentBus - 2]) {
			//Yes,No..
			BuyDialog.SetActive(true);
			HideLockedButtons ();
		} else {
			NotEnoughCashDialog.SetActive (true);
			HideLockedButtons	 ();
		}
	}
	/// <summary>
	/// Clears the carousel controls while a dialog is open; ShowLockedButtons restores them when
	/// the dialog closes.
	/// </summary>
	void HideLockedButtons () {
		BuyButton.SetActive (false);
		Locked.SetActive (false);
		leftButton.SetActive (false);
		rightButton.SetActive (false);
	}
	void ShowLockedButtons () {
		BuyButton.SetActive (true);
		Locked.SetActive (true);
		leftButton.SetActive (true);
		rightButton.SetActive (true);
	}
	//NotEnough Cash
	public void OkButtonNotEnoughCash () {
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play ();
		NotEnoughCashDialog.SetActive (false);
		ShowLockedButtons ();
	}
	//Yes no
	public void NoButtonClickedBuyDialog () {
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play ();
		BuyDialog.SetActive(false);
		ShowLockedButtons ();
	}
	/// <summary>
	/// Saves the unlock and takes the price out of the stored cash. For example, 1200 cash and a
	/// price of 500 leave 700, which is saved and shown. The lock and buy button stay hidden from
	/// HideLockedButtons, which now matches the saved flag.
	/// </summary>
	public void YesButtonClickedBuyDialog () {
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play ();
		BuyDialog.SetActive(false);
		leftButton.SetActive (true);
		rightButton.SetActive (true);
		PlayerPrefs.SetInt ("Bus" + currentBus + "Status", 1);
		int usercash = PlayerPrefs.GetInt ("UserCash");
		usercash -= busPrices[currentBus-2];
		PlayerPrefs.SetInt ("UserCash", usercash);
		 cashText.text = usercash + " ";
	}
 

		 public void nextButtonClicked () 
	{
		
	}
		 /// <summary>
		 /// Bus 1 can always be selected; a locked bus goes to the buy flow instead. After the
		 /// loading image appears, ShowAdd runs 1 s later and the level loads 2.3 s after that,
		 /// about 3.3 s in all.
		 /// </summary>
		 public void SelectButtonClicked () {
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play ();
		int busStatus = PlayerPrefs.GetInt ("Bus" + currentBus + "Status");
		if (busStatus == 1 || currentBus == 1)
		{
			PlayerPrefs.SetInt ("SelectedBus", currentBus);
			currentlevel = PlayerPrefs.GetInt ("CurrentLevel"); 
			GameObject.Find ("Loading").GetComponent<Image>().enabled =true;
			Invoke ("ShowAdd", 1);
		} else {
			BuyButtonClicked ();
		}
	}
	/// <summary>
	/// Needs a GoogleMobileAdsDemoScript in the scene.
	/// </summary>
	void ShowAdd () { 
		 FindObjectOfType <GoogleMobileAdsDemoScript>().ShowInterstitial ();
		Invoke ("LoadLevel", 2.3f);
	}
	void LoadLevel () {
		// The scene name is built from the stored level; for example, CurrentLevel 3 loads
		// "Level3".
		Application.LoadLevel ("Level" + currentlevel); 
	}

 

	#region Advertisements
	/// <summary>
	/// Plays the rewarded video only when it is ready; the outcome arrives later in
	/// HandleShowResult.
	/// </summary>
	public void VideoButtonClicked()
	{
		if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
		{
			var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
			UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
		}
	}

	void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
	{
		// Only a finished ad pays out: it adds 500 to the stored cash, so 1000 becomes 1500. A
		// skipped or failed ad pays nothing.
		switch (result)
		{
		case UnityEngine.Advertisements.ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
		 
			var currentCash = PlayerPrefs.GetInt ("UserCash");
			currentCash += 500;
			PlayerPrefs.SetInt ("UserCash", currentCash);

			cashText.text = currentCash + " ";
			break;
		case UnityEngine.Advertisements.ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case UnityEngine.Advertisements.ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
	#endregion
}
