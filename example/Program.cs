// The start: plays the engine's part for one route through the game, as a player would, and
// prints each step and what came back.
using UnityEngine;

static class Program {

	static void Main () {
		// Open installs Scenes.Load as the builder. Nothing exists until its first Step builds the
		// scene, and its second Step runs Awake and Start on the new objects.
		Scenes.Open ("MainMenu");
		Say ("Main menu", Application.loadedLevelName);

		GameObject.FindObjectOfType<MainMenuScriptNew> ().PlayButtonClicked ();
		// Run (0.1f) is 6 frames of 1/60 s. A level change asked for by the click is applied only
		// at the end of a frame, so the next lookup needs these frames.
		Engine.Run (0.1f);
		Say ("Play", Application.loadedLevelName);

		GameObject.FindObjectOfType<LevelSelectionScript> ().LevelButtonClicked (0);
		Engine.Run (0.1f);
		Say ("Level 1", Application.loadedLevelName + ", CurrentLevel " + PlayerPrefs.GetInt ("CurrentLevel"));

		BusSelectionScriptNew shop = GameObject.FindObjectOfType<BusSelectionScriptNew> ();
		shop.RightButtonClicked ();
		Say ("Right", "bus 2 shown " + shop.Bus6.activeSelf + ", locked " + shop.Locked.activeSelf + ", price " + shop.BusPriceText.text);
		shop.LeftButtonClicked ();
		Say ("Left", "bus 1 shown " + shop.Bus5.activeSelf + ", locked " + shop.Locked.activeSelf);
		shop.SelectButtonClicked ();
		Engine.Run (3.5f);
		Say ("Select", Application.loadedLevelName + ", SelectedBus " + PlayerPrefs.GetInt ("SelectedBus"));

		GameObject.FindObjectOfType<ObjectiveDialogScript> ().OkButtonClicked ();
		Engine.Run (1);
		GameplayScript game = GameObject.FindObjectOfType<GameplayScript> ();
		Say ("Objective OK", "time " + game.TimeText.text + ", timeScale " + Time.timeScale);

		game.ShowGameButtons ();
		Say ("Skip", "arrows shown " + game.GameButtons [0].activeSelf + ", wheel shown " + game.GameButtons [2].activeSelf);

		// Find returns only active objects, and Scenes activates just the bus whose number matches
		// SelectedBus, so this finds a bus only when bus 1 was selected. SendMessage hands each
		// hand-built Collision to every MonoBehaviour on it.
		GameObject bus = GameObject.Find ("Bus1");
		for (int i = 1; i <= 20; i++)
			bus.SendMessage ("OnCollisionEnter", new Collision (GameObject.Find ("Box" + i)));
		Say ("20 boxes", "count " + bus.GetComponent<Level1Script> ().boxCount.text + ", buttons shown " + game.GameButtons [0].activeSelf);

		// 186 frames, so timers set through Invoke or coroutines while the boxes were counted can
		// come due.
		Engine.Run (3.1f);
		Say ("Level complete", "reward " + game.RewardText.text + ", UserCash " + PlayerPrefs.GetInt ("UserCash") + ", dialog " + game.GameCompleteDialog.activeSelf);

		game.GameCompleteDialog.GetComponent<GameCompleteScript> ().NextButtonClicked ();
		Engine.Run (0.1f);
		Say ("Next", Application.loadedLevelName + ", CurrentLevel " + PlayerPrefs.GetInt ("CurrentLevel"));
	}

	static void Say (string step, string result) {
		System.Console.WriteLine (step + ": " + result);
	}
}
