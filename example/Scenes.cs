// The host's scenes, in place of the editor's: for each scene that the scripts load by name, the
// objects, names, tags and public fields that its scripts look up or use. No art: blank objects.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Makes this the engine's scene builder, loads the scene and plays its first frame.
	/// </summary>
	public static void Open (string level) {
		// The loader is stored first because the Step that applies a pending level calls
		// SceneLoader. Step (0) advances no time: the first builds the scene at the frame's end,
		// and the second runs Awake, Start and Update on what it built.
		Engine.SceneLoader = Load;
		Application.LoadLevel (level);
		Engine.Step (0);
		Engine.Step (0);
	}

	public static void Load (string level) {
		// Every scene gets these three before its own objects; the Loading image starts disabled.
		Make ("buttonclick").AddComponent<AudioSource> ();
		Make ("Ads").AddComponent<GoogleMobileAdsDemoScript> ();
		Make ("Loading").AddComponent<Image> ().enabled = false;
		// Any name not matched below is taken as a level, so an unknown name builds a gameplay
		// scene rather than failing.
		if (level == "MainMenu")
			MainMenu ();
		else if (level == "LevelSelection")
			LevelSelection ();
		else if (level == "Environment Selection")
			Make ("Environments").AddComponent<EnvironmentHandler> ();
		else if (level == "BusSelection")
			BusSelection ();
		else
			Level (level);
	}

	/// <summary>
	/// Creating the GameObject registers it in Engine.objects at once. Passing active false keeps
	/// it and its children out of Find, FindObjectOfType and the frame calls until SetActive
	/// (true).
	/// </summary>
	public static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject o = new GameObject (name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.SetActive (active);
		return o;
	}

	static Text Label (string name) {
		return Make (name).AddComponent<Text> ();
	}

	static void MainMenu () {
		MainMenuScriptNew menu = Make ("MainMenu").AddComponent<MainMenuScriptNew> ();
		menu.MainMenuButtons = Make ("MainMenuButtons");
		menu.RateUsDialog = Make ("RateUsDialog");
		menu.ExitDialog = Make ("ExitDialog");
		menu.SettingDialouge = Make ("SettingDialouge", null, false);
		MainMenuAnimationScript art = Make ("MenuArt").AddComponent<MainMenuAnimationScript> ();
		art.img1 = Make ("img1");
		art.img2 = Make ("img2");
		art.img3 = Make ("img3");
		art.img4 = Make ("img4");
	}

	static void LevelSelection () {
		GameObject locks = Make ("Locks");
		// Lock1 to Lock10 become children of Locks in that order, so GetChild (i) is Lock i+1.
		for (int i = 1; i <= 10; i++)
			Make ("Lock" + i, locks);
		Make ("LevelSelection").AddComponent<LevelSelectionScript> ();
	}

	static void BusSelection () {
		BusSelectionScriptNew shop = Make ("BusSelection").AddComponent<BusSelectionScriptNew> ();
		shop.cashText = Label ("Cash");
		shop.BuyButton = Make ("Buy", null, false);
		shop.Locked = Make ("locked", null, false);
		shop.busPrices = new int [] { 5000, 10000, 15000 };
		shop.BusPriceText = Label ("BusPrice");
		shop.BuyDialog = Make ("BuyDialog", null, false);
		shop.NotEnoughCashDialog = Make ("NotEnoughCashDialog", null, false);
		shop.leftButton = Make ("LeftArrow");
		shop.rightButton = Make ("RightArrow");
		shop.VideoButton = Make ("Video");
		shop.Bus5 = Showcase ("Bus5");
		shop.Bus6 = Showcase ("Bus6");
		shop.Bus7 = Showcase ("Bus7");
		shop.Bus8 = Showcase ("Bus8");
		shop.unlockAll = Make ("unlockall");
	}

	static GameObject Showcase (string name) {
		GameObject bus = Make (name);
		bus.AddComponent<BusRotation> ();
		return bus;
	}

	/// <summary>
	/// Every level: the gameplay, its dialogs and sounds, the 4 buses under "Cars" with the selected
	/// one active, the camera and the stunt finish. Level1 adds its 20 boxes.
	/// </summary>
	static void Level (string level) {
		// Only GPSound starts playing; the fail and complete sounds stay idle until a level ends.
		Make ("GPSound").AddComponent<AudioSource> ().Play ();
		Make ("LevelFailsound").AddComponent<AudioSource> ();
		Make ("LevelCompleteSound").AddComponent<AudioSource> ();
		GameObject wait = Make ("PleaseWait");
		wait.AddComponent<Image> ().enabled = false;
		// PleaseWaitText is the first and only child of PleaseWait and starts hidden; the tests
		// reach it as GetChild (0).
		Make ("PleaseWaitText", wait, false);
		Make ("Skip");
		ObjectiveDialogScript objective = Make ("ObjectiveDialog").AddComponent<ObjectiveDialogScript> ();
		objective.ObjectiveDialog = objective.gameObject;

		GameplayScript game = Make ("Gameplay").AddComponent<GameplayScript> ();
		// Environment sits under the inactive Prefabs, and activeInHierarchy checks the parent, so
		// Find misses it until it is activated or copied out.
		game.enviroment = Make ("Environment", Make ("Prefabs", null, false));
		// Index 0 and 1 are the arrows and 2 is the wheel, the order in which the tests and
		// Program read them.
		game.GameButtons = new GameObject [] { Make ("LeftButton"), Make ("RightButton"), Make ("SteeringWheel") };
		game.TimeText = Label ("TimeText");
		game.LevelTime = 120;
		game.GameCompleteDialog = Make ("GameCompleteDialog", null, false);
		game.GameCompleteDialog.AddComponent<GameCompleteScript> ();
		game.GameFailDialog = Make ("GameFailDialog", null, false);
		game.GameFailDialog.AddComponent<GameFailScript> ();
		game.gameText = Label ("gameText");
		game.RewardText = Label ("RewardText");
		game.pausedialouge = Make ("PauseDialog", null, false);
		game.pausedialouge.AddComponent<PauseMenuScript> ();
		game.nitrobuttonsound = Make ("NitroSound").AddComponent<AudioSource> ();
		game.fillImage = Make ("NitroBar").AddComponent<Image> ();
		game.nitroButton = Make ("NitroButton");

		Text boxCount = Label ("BoxCount");
		GameObject cars = Make ("Cars");
		// SelectedBus defaults to 1 when never set. A value outside 1..4 leaves every bus inactive
		// and makes GetChild (selected - 1) below throw.
		int selected = PlayerPrefs.GetInt ("SelectedBus", 1);
		for (int i = 1; i <= 4; i++) {
			// All four buses get the same tag, collider, body, nitro and input, but only the
			// selected one is active, so Find and FindObjectOfType land on it.
			GameObject bus = Make ("Bus" + i, cars, i == selected);
			bus.tag = "Player";
			bus.AddComponent<BoxCollider> ();
			bus.AddComponent<Rigidbody> ();
			bus.AddComponent<VehicleNitro> ().force = 2000;
			bus.AddComponent<EVP.VehicleStandardInput> ();
			// Every bus's Level1Script shares the one BoxCount label.
			if (level == "Level1")
				bus.AddComponent<Level1Script> ().boxCount = boxCount;
		}
		// Make adds the buses as children in order, so child selected - 1 is the selected bus,
		// which the camera follows.
		Make ("Main Camera").AddComponent<EVP.VehicleCameraController> ().target = cars.transform.GetChild (selected - 1);
		Make ("Finish").AddComponent<StuntFinalPosition> ();
		// Box1 to Box20 get the tag box, one for each collision that Program sends.
		if (level == "Level1")
			for (int i = 1; i <= 20; i++)
				Make ("Box" + i).tag = "box";
	}
}
