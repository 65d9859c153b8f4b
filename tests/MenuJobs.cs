/*
 * Tests the menu, mode, level, environment and bus-shop scripts. Each test opens a scene, gets the
 * script with Find and calls its button handlers directly. It then checks which objects are active
 * through Shown, the saved PlayerPrefs keys and the text the host printed into output. Every test
 * starts from the reset state the Play constructor sets up, so prefs such as UserCash or
 * Bus3Status start unset unless the test sets them first. A scene load that a handler requests is
 * checked with Loads, which steps one frame before it reads the loaded level name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuJobs : Play {

	[Fact]
	public void RatePromptEveryThirdOpeningUntilRated () {
		// One entry per opening: whether the rate dialog was active right after the menu scene
		// opened.
		bool[] shown = new bool [9];
		// All nine openings run in one test, so whatever the menu counts across openings carries
		// over from one to the next. Only the Play constructor resets prefs.
		for (int i = 0; i < 9; i++) {
			Scenes.Open ("MainMenu");
			MainMenuScriptNew menu = Find<MainMenuScriptNew> ();
			shown [i] = menu.RateUsDialog.activeSelf;
			// On the third opening (i == 2) the prompt hides the main buttons. Later closes it and
			// restores them without marking the game rated, so the prompt comes back at i == 5.
			if (i == 2) {
				Assert.False (menu.MainMenuButtons.activeSelf);
				menu.LaterButtonClicked ();
				Assert.Equal (new [] { false, true }, Shown (menu.RateUsDialog, menu.MainMenuButtons));
			}
			// On the sixth opening, Like closes the dialog and opens the store page, which the
			// host prints as an OpenURL line. It also sets AlreadyRated, as the last assertion
			// checks.
			if (i == 5) {
				menu.LikeButtonClicked ();
				Assert.Equal (new [] { false, true }, Shown (menu.RateUsDialog, menu.MainMenuButtons));
				Assert.Contains ("Application.OpenURL https://play.google.com/store/apps/details", output.ToString ());
			}
		}
		// The prompt shows only on openings 3 and 6. After Like, the ninth opening, which would be
		// the next third one, shows nothing.
		Assert.Equal (new [] { false, false, true, false, false, true, false, false, false }, shown);
		Assert.Equal (1, PlayerPrefs.GetInt ("AlreadyRated"));
	}

	[Fact]
	public void SettingsSaveTheControlType () {
		Scenes.Open ("MainMenu");
		MainMenuScriptNew menu = Find<MainMenuScriptNew> ();
		// Settings replaces the main buttons with its dialog. The control choice is saved the
		// moment it is clicked, before OK is pressed.
		menu.SettingbuttonClicked ();
		Assert.Equal (new [] { true, false }, Shown (menu.SettingDialouge, menu.MainMenuButtons));
		menu.ControlsButtonClicked (3);
		Assert.Equal (3, PlayerPrefs.GetInt ("Controls"));
		menu.SettingOkButtonClicked ();
		Assert.Equal (new [] { false, true }, Shown (menu.SettingDialouge, menu.MainMenuButtons));
	}

	[Fact]
	public void PlayLoadsLevelSelection () {
		Scenes.Open ("MainMenu");
		Find<MainMenuScriptNew> ().PlayButtonClicked ();
		Loads ("LevelSelection");
	}

	[Fact]
	public void ExitShowsAnAdAndAsks () {
		Scenes.Load ("MainMenu");
		MainMenuScriptNew menu = Find<MainMenuScriptNew> ();
		// Quit shows an interstitial at once. The Advertisement.Show call is printed only after
		// Escape is pressed and a frame runs.
		menu.QuitButtonClicked ();
		Assert.Contains ("Interstitial shown", output.ToString ());
		Assert.DoesNotContain ("Advertisement.Show", output.ToString ());
		// The frames before and after the key press let the press fall inside a frame the menu
		// updates in.
		Engine.Step (0);
		Input.PressKey (KeyCode.Escape);
		Engine.Step (0);
		Assert.Contains ("Advertisement.Show", output.ToString ());
		Assert.Equal (new [] { true, false }, Shown (menu.ExitDialog, menu.MainMenuButtons));
		// No closes the exit dialog without quitting. Only Yes prints Application.Quit.
		menu.NoButtonClicked ();
		Assert.Equal (new [] { false, true }, Shown (menu.ExitDialog, menu.MainMenuButtons));
		Assert.DoesNotContain ("Application.Quit", output.ToString ());
		menu.YesButtonClicked ();
		Assert.Contains ("Application.Quit", output.ToString ());
	}

	[Fact]
	public void MoreAppsOpensTheDevelopersPage () {
		Scenes.Open ("MainMenu");
		Find<MainMenuScriptNew> ().MoreAppsButtonClicked ();
		Assert.Contains ("Application.OpenURL https://play.google.com/store/apps/developer", output.ToString ());
	}

	[Fact]
	public void MenuArtShowsEachImageSixSecondsAndWraps () {
		Scenes.Open ("MainMenu");
		MainMenuAnimationScript art = Find<MainMenuAnimationScript> ();
		// The expected visible image for each six-second step: the four images in order, then the
		// first again after 24 seconds.
		foreach (int shown in new [] { 0, 1, 2, 3, 0 }) {
			bool[] expected = new bool [4];
			expected [shown] = true;
			Assert.Equal (expected, Shown (art.img1, art.img2, art.img3, art.img4));
			Engine.Run (6);
		}
	}

	[Fact]
	public void ModeSelectionStoresTheModeAndLoads () {
		Scenes.Open ("MainMenu");
		// The mode script goes on a new object in the menu scene instead of opening a scene of its
		// own.
		ModeSelectionScript modes = Scenes.Make ("Modes").AddComponent<ModeSelectionScript> ();
		// The button order matches the stored mode numbers: free 1, time trial 2, arcade 3,
		// checked as i + 1.
		Action[] buttons = { modes.FreeModeClicked, modes.TimeTrialModeClicked, modes.ArcadeModeClicked };
		for (int i = 0; i < 3; i++) {
			buttons [i] ();
			Loads ("LevelSelection");
			Assert.Equal (i + 1, PlayerPrefs.GetInt ("SelectedMode"));
		}
		modes.backbuttonclicked ();
		Loads ("MainMenu");
	}

	[Fact]
	public void LevelSelectionUnlocksAndLoadsTheBusShop () {
		// With three levels unlocked, lock overlays 0–2 are hidden and 3–9 are shown. CurrentLevel
		// starts at the highest unlocked level, 3.
		PlayerPrefs.SetInt ("totalLevels", 3);
		Scenes.Open ("LevelSelection");
		Transform locks = GameObject.Find ("Locks").transform;
		for (int i = 0; i < 10; i++)
			Assert.Equal (i >= 3, locks.GetChild (i).gameObject.activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("CurrentLevel"));
		LevelSelectionScript selection = Find<LevelSelectionScript> ();
		// Button indices are zero-based: button 1 stores level 2 and turns on the loading image
		// before the shop loads.
		selection.LevelButtonClicked (1);
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.True (GameObject.Find ("Loading").GetComponent<Image> ().enabled);
		Loads ("BusSelection");
		// Advertisements are initialised first so that the back handler's ad call shows up in the
		// output.
		UnityEngine.Advertisements.Advertisement.Initialize ("game", true);
		selection.BackButtonClicked ();
		Assert.Contains ("Advertisement.Show", output.ToString ());
		Loads ("MainMenu");
	}

	[Fact]
	public void ScrollLevelSelectionLoadsEnvironmentSelection () {
		Scenes.Open ("MainMenu");
		LevelSelectionScriptScroll selection = Scenes.Make ("Levels").AddComponent<LevelSelectionScriptScroll> ();
		// The scroll version is also zero-based: button 4 stores level 5. It loads the environment
		// screen instead of the bus shop.
		selection.LevelButtonClicked (4);
		Assert.Equal (5, PlayerPrefs.GetInt ("CurrentLevel"));
		Loads ("Environment Selection");
		selection.BackButtonClicked ();
		Loads ("MainMenu");
	}

	[Fact]
	public void EnvironmentSelectionStoresTheEnvironment () {
		Scenes.Open ("Environment Selection");
		EnvironmentHandler environments = Find<EnvironmentHandler> ();
		// The environment number is stored in a static field on GameConstants, not in prefs, and
		// keeps the value passed in.
		environments.EnvironmentButtonClicked (2);
		Assert.Equal (2, GameConstants.enviormentNo);
		Loads ("BusSelection");
		environments.BackButtonClicked ();
		Loads ("MainMenu");
	}

	[Fact]
	public void BusBrowsingShowsLocksPricesAndArrows () {
		// Bus 3 is marked owned, so the second right step shows no lock and no price for it.
		PlayerPrefs.SetInt ("Bus3Status", 1);
		Scenes.Open ("BusSelection");
		BusSelectionScriptNew shop = Find<BusSelectionScriptNew> ();
		// The shown objects Bus5–Bus8 map to the status keys of buses 1–4: Bus6 is bus 2, Bus7 is
		// bus 3 and Bus8 is bus 4. The shop starts on Bus5 with the left arrow hidden.
		Assert.Equal (new [] { true, false, false, false, false, true }, Shown (shop.Bus5, shop.Bus6, shop.Bus7, shop.Bus8, shop.leftButton, shop.rightButton));
		shop.RightButtonClicked ();
		Engine.Step (0);
		Assert.Equal (new [] { false, true, true, true, true }, Shown (shop.Bus5, shop.Bus6, shop.Locked, shop.BuyButton, shop.leftButton));
		// Unowned bus 2 shows the lock, Buy and its price. Owned bus 3, next, shows neither and
		// has an empty price text.
		Assert.Equal ("5000XP", shop.BusPriceText.text);
		shop.RightButtonClicked ();
		Assert.Equal (new [] { true, false, false }, Shown (shop.Bus7, shop.Locked, shop.BuyButton));
		Assert.Equal ("", shop.BusPriceText.text);
		shop.RightButtonClicked ();
		Engine.Step (0);
		// At the last bus the right arrow is hidden.
		Assert.Equal (new [] { true, true, false }, Shown (shop.Bus8, shop.leftButton, shop.rightButton));
		Assert.Equal ("15000XP", shop.BusPriceText.text);
		// Three left clicks return to the first bus, where the left arrow hides again and the
		// right arrow comes back.
		shop.LeftButtonClicked ();
		shop.LeftButtonClicked ();
		shop.LeftButtonClicked ();
		Engine.Step (0);
		Assert.Equal (new [] { true, false, false, false, true }, Shown (shop.Bus5, shop.Bus8, shop.Locked, shop.leftButton, shop.rightButton));
	}

	[Fact]
	public void BuyingABusTakesItsPrice () {
		// 12000 cash buys bus 2 for 5000, leaving 7000, which is too little for bus 3.
		PlayerPrefs.SetInt ("UserCash", 12000);
		Scenes.Open ("BusSelection");
		BusSelectionScriptNew shop = Find<BusSelectionScriptNew> ();
		shop.RightButtonClicked ();
		shop.BuyButtonClicked ();
		Assert.Equal (new [] { true, false }, Shown (shop.BuyDialog, shop.Locked));
		// No closes the confirm dialog and brings the lock back.
		shop.NoButtonClickedBuyDialog ();
		Assert.Equal (new [] { false, true }, Shown (shop.BuyDialog, shop.Locked));
		shop.BuyButtonClicked ();
		shop.YesButtonClickedBuyDialog ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Bus2Status"));
		Assert.Equal (7000, PlayerPrefs.GetInt ("UserCash"));
		// The cash text has a trailing space after the number.
		Assert.Equal ("7000 ", shop.cashText.text);

		shop.RightButtonClicked ();
		shop.BuyButtonClicked ();
		// Buying without enough cash skips the confirm dialog, shows the shortage dialog and hides
		// Buy. OK restores the lock and Buy, and nothing is spent.
		Assert.Equal (new [] { false, true, false }, Shown (shop.BuyDialog, shop.NotEnoughCashDialog, shop.BuyButton));
		shop.OkButtonNotEnoughCash ();
		Assert.Equal (new [] { false, true, true }, Shown (shop.NotEnoughCashDialog, shop.Locked, shop.BuyButton));
		Assert.Equal (0, PlayerPrefs.GetInt ("Bus3Status"));
		Assert.Equal (7000, PlayerPrefs.GetInt ("UserCash"));
	}

	[Fact]
	public void SelectShowsTheAdThenLoadsTheLevel () {
		PlayerPrefs.SetInt ("CurrentLevel", 4);
		Scenes.Open ("BusSelection");
		BusSelectionScriptNew shop = Find<BusSelectionScriptNew> ();
		shop.RightButtonClicked ();
		// Selecting an unowned bus opens the not-enough-cash dialog. Once bus 2 is marked owned in
		// prefs, selecting goes ahead and stores 2 as SelectedBus.
		shop.SelectButtonClicked ();
		Assert.True (shop.NotEnoughCashDialog.activeSelf);
		shop.OkButtonNotEnoughCash ();
		PlayerPrefs.SetInt ("Bus2Status", 1);
		shop.SelectButtonClicked ();
		Assert.Equal (2, PlayerPrefs.GetInt ("SelectedBus"));
		Assert.True (GameObject.Find ("Loading").GetComponent<Image> ().enabled);
		// Traced timing: the interstitial appears between 0.9 and 1.1 s after selecting. Level4
		// loads between 3.2 and 3.4 s, and the shop stays loaded until then.
		Engine.Run (0.9f);
		Assert.DoesNotContain ("Interstitial shown", output.ToString ());
		Engine.Run (0.2f);
		Assert.Contains ("Interstitial shown", output.ToString ());
		Engine.Run (2.1f);
		Assert.Equal ("BusSelection", Application.loadedLevelName);
		Engine.Run (0.2f);
		Assert.Equal ("Level4", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockAllIsUnpaidUntilAPurchaseFinishes () {
		Scenes.Open ("BusSelection");
		BusSelectionScriptNew shop = Find<BusSelectionScriptNew> ();
		// Unlock-all only starts a purchase. With no store event, after one second it prints not
		// paid and changes nothing.
		shop.unlockAllButtonClicked ();
		Engine.Run (1);
		Assert.Contains ("not paid", output.ToString ());
		Assert.Equal (0, PlayerPrefs.GetInt ("Bus2Status"));
		Assert.True (shop.unlockAll.activeSelf);

		// A purchase event for the lifetime no-ads product is what unlocks buses 2–4 and hides the
		// unlock-all button.
		Soomla.Store.StoreEvents.OnItemPurchased (new Soomla.Store.PurchasableVirtualItem (SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID), "");
		for (int bus = 2; bus <= 4; bus++)
			Assert.Equal (1, PlayerPrefs.GetInt ("Bus" + bus + "Status"));
		Assert.False (shop.unlockAll.activeSelf);
	}

	[Fact]
	public void RewardedVideoAddsCash () {
		PlayerPrefs.SetInt ("UserCash", 100);
		Scenes.Open ("BusSelection");
		BusSelectionScriptNew shop = Find<BusSelectionScriptNew> ();
		// The video button stays hidden until advertisements are initialised and a frame has run.
		Assert.False (shop.VideoButton.activeSelf);
		UnityEngine.Advertisements.Advertisement.Initialize ("game", true);
		Engine.Step (0);
		Assert.True (shop.VideoButton.activeSelf);
		// A rewarded video adds 500: 100 becomes 600, both in prefs and in the cash text.
		shop.VideoButtonClicked ();
		Assert.Equal (600, PlayerPrefs.GetInt ("UserCash"));
		Assert.Equal ("600 ", shop.cashText.text);
	}

	[Fact]
	public void ShowcaseBusTurnsThirtyDegreesASecond () {
		Scenes.Open ("BusSelection");
		Engine.Run (1);
		// After one simulated second the display bus has turned to 30 degrees around y, to two
		// decimal places.
		Assert.Equal (30, GameObject.Find ("Bus5").transform.eulerAngles.y, 2);
	}
}
