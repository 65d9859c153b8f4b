/*
 * xUnit tests drive the level scenes through the stub engine's frames and check what
 * GameplayScript and its dialogs show, play, pay and load. Each test builds a scene with Scenes or
 * the helpers of its base class Play, then advances time with Engine.Step and Engine.Run. Any
 * timer a test asserts on falls due only as those frames move the clock, and while timeScale is 0
 * no time passes at all. The checks read active flags, UI text, PlayerPrefs and the console output
 * that the ad stubs print.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelJobs : Play {

	static Image PleaseWait () {
		// Find sees only active objects, so this throws if PleaseWait has been deactivated rather
		// than merely having its Image disabled.
		return GameObject.Find ("PleaseWait").GetComponent<Image> ();
	}

	static AudioSource Sound (string name) {
		return GameObject.Find (name).GetComponent<AudioSource> ();
	}

	[Fact]
	public void LevelOpensPausedUntilTheObjectiveIsRead () {
		Scenes.Open ("Level2");
		GameplayScript game = Find<GameplayScript> ();
		// Opening leaves time stopped until OK is pressed. At scale 0 Step adds nothing to the
		// clock, so no timer fires.
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (GameObject.Find ("Environment"));
		Assert.Equal (new [] { false, false, false, false, false }, Shown (game.skipbutton, game.nitroButton, game.GameButtons [0], game.GameButtons [1], game.GameButtons [2]));
		Assert.Equal (1, game.fillImage.fillAmount);
		ObjectiveDialogScript objective = Find<ObjectiveDialogScript> ();
		objective.OkButtonClicked ();
		Assert.Equal (1, Time.timeScale);
		Assert.True (GameplayScript.isGameStarted);
		Assert.Equal (new [] { true, false }, Shown (game.skipbutton, objective.ObjectiveDialog));
	}

	[Fact]
	public void ControlTypeChoosesTheButtons () {
		GameplayScript game = Level (1);
		game.ShowGameButtons ();
		// With Controls unset it reads as 0, which shows the two arrows. A value of 1 shows only
		// the wheel, and 3 hides all three and turns on tilt steering.
		Assert.Equal (new [] { true, true, false }, Shown (game.GameButtons));
		PlayerPrefs.SetInt ("Controls", 1);
		game.ShowGameButtons ();
		Assert.Equal (new [] { false, false, true }, Shown (game.GameButtons));
		Assert.False (Find<EVP.VehicleStandardInput> ().tiltSteering);
		PlayerPrefs.SetInt ("Controls", 3);
		game.ShowGameButtons ();
		Assert.Equal (new [] { false, false, false }, Shown (game.GameButtons));
		Assert.True (Find<EVP.VehicleStandardInput> ().tiltSteering);
	}

	[Fact]
	public void TimerRunsOutAndTheLevelFailsOnce () {
		GameplayScript game = Level (1);
		game.ShowGameButtons ();
		Engine.Run (0.5f);
		// After 30 frames, 119.5 s are left, which shows as 1 : 59 (minutes, then whole seconds).
		Assert.Equal ("1 : 59", game.TimeText.text);
		// This steps up to 8000 frames (about 133 s), stopping as soon as the fail path writes
		// gameText rather than at a fixed time.
		for (int frame = 0; game.gameText.text == "" && frame < 8000; frame++)
			Engine.Step (1f / 60);
		Assert.Equal ("Level Failed", game.gameText.text);
		Assert.Equal ("0 : 00", game.TimeText.text);
		Assert.Equal (new [] { false, false, false }, Shown (game.GameButtons));
		Assert.False (Sound ("GPSound").isPlaying);
		Assert.True (Sound ("LevelFailsound").isPlaying);
		Assert.False (Find<StuntFinalPosition> ().enabled);
		// The fail path is timed after the fail frame: the wait image turns on between 1.4 and 1.6
		// s, the interstitial prints between 2.9 and 3.1 s, and the dialog opens between 4.4 and
		// 4.6 s.
		Engine.Run (1.4f);
		Assert.False (PleaseWait ().enabled);
		Engine.Run (0.2f);
		Assert.True (PleaseWait ().enabled);
		Assert.True (PleaseWait ().transform.GetChild (0).gameObject.activeSelf);
		Engine.Run (1.3f);
		Assert.DoesNotContain ("Interstitial shown", output.ToString ());
		Engine.Run (0.2f);
		Assert.Contains ("Interstitial shown", output.ToString ());
		Engine.Run (1.3f);
		Assert.False (game.GameFailDialog.activeSelf);
		Engine.Run (0.2f);
		Assert.Equal (new [] { true, false }, Shown (game.GameFailDialog, game.GameCompleteDialog));
		Assert.False (PleaseWait ().enabled);
		Assert.Equal (0, Time.timeScale);
		// Exactly one interstitial line shows that the fail path ran once, although frames kept
		// coming after the fail.
		Assert.Single (Regex.Matches (output.ToString (), "Interstitial shown"));
	}

	[Fact]
	public void CompletingPaysAndShowsTheDialog () {
		// Completing level 3 with totalLevels at 3 raises it to 4. Completing level 2 later leaves
		// it at 4 but still pays.
		PlayerPrefs.SetInt ("totalLevels", 3);
		PlayerPrefs.SetInt ("UserCash", 100);
		GameplayScript game = Level (3);
		game.ShowGameButtons ();
		game.GameCompleteAdsCalling ();
		Assert.Equal ("Level Accomplished !!!!", game.gameText.text);
		// Completion keeps the fail path's timing: the wait image is on by 1.6 s, the interstitial
		// has printed by 3.1 s, and the dialog is open by 4.6 s.
		Engine.Run (1.6f);
		Assert.True (PleaseWait ().enabled);
		Engine.Run (1.5f);
		Assert.Contains ("Interstitial shown", output.ToString ());
		Assert.False (game.GameCompleteDialog.activeSelf);
		Engine.Run (1.5f);
		// The 100 starting cash plus a 1500 reward gives 1600. The second ShowGameComplete, with
		// CurrentLevel 2, adds 1000 and gives 2600.
		Assert.Equal (1600, PlayerPrefs.GetInt ("UserCash"));
		Assert.Equal ("1500", game.RewardText.text);
		Assert.Equal (4, PlayerPrefs.GetInt ("totalLevels"));
		Assert.Equal (new [] { false, false, false, true }, Shown (game.GameButtons [0], game.GameButtons [1], game.GameButtons [2], game.GameCompleteDialog));
		Assert.False (Sound ("GPSound").isPlaying);
		Assert.True (Sound ("LevelCompleteSound").isPlaying);
		Assert.False (PleaseWait ().enabled);
		Assert.Equal (0, Time.timeScale);

		PlayerPrefs.SetInt ("CurrentLevel", 2);
		game.ShowGameComplete ();
		Assert.Equal (4, PlayerPrefs.GetInt ("totalLevels"));
		Assert.Equal (2600, PlayerPrefs.GetInt ("UserCash"));
	}

	[Fact]
	public void PauseStopsTheTimerUntilResumed () {
		GameplayScript game = Level (1);
		// Initialize makes IsReady true in the ads stub, so pausing shows an ad that the output
		// records.
		UnityEngine.Advertisements.Advertisement.Initialize ("game", true);
		Engine.Run (1.5f);
		string time = game.TimeText.text;
		game.pausebuttonclicked ();
		Assert.Equal (0, Time.timeScale);
		Assert.True (game.pausedialouge.activeSelf);
		Assert.Contains ("Advertisement.Show", output.ToString ());
		// With timeScale 0 the clock stands still through these 180 frames, so the time text
		// cannot change.
		Engine.Run (3);
		Assert.Equal (time, game.TimeText.text);
		game.pausedialouge.GetComponent<PauseMenuScript> ().ResumeButtonClicked ();
		Assert.False (game.pausedialouge.activeSelf);
		Assert.Equal (1, Time.timeScale);
		Engine.Run (1);
		Assert.NotEqual (time, game.TimeText.text);

		// Pausing and then reopening the level gives the same reading after 1.5 s as the first
		// run, so the new level runs at full scale and its timer starts over.
		game.pausebuttonclicked ();
		game = Level (1);
		Engine.Run (1.5f);
		Assert.Equal (time, game.TimeText.text);
	}

	[Fact]
	public void NitroDrainsPushesAndRefills () {
		GameplayScript game = Level (1);
		Rigidbody bus = GameObject.Find ("Bus1").GetComponent<Rigidbody> ();
		game.NitroButtonClickedDown ();
		Engine.Step (1f / 60);
		// One 1/60 s frame drains 0.005, or 0.3 a second, so a full bar is empty after about 3.3
		// s, well within the Run (4).
		Assert.Equal (0.995, game.fillImage.fillAmount, 4);
		Assert.True (game.nitrobuttonsound.isPlaying);
		Assert.True (bus.velocity.z > 0);
		Engine.Run (4);
		Assert.Equal (0, game.fillImage.fillAmount);
		float speed = bus.velocity.z;
		Engine.Run (1);
		// With the bar empty the velocity stops growing, because VehicleNitro pushes only while
		// fillVal is above 0.
		Assert.Equal (speed, bus.velocity.z);

		game.NitroButtonClickedUp ();
		Assert.False (game.nitrobuttonsound.isPlaying);
		Engine.Run (1);
		// After release the bar refills at roughly 0.059 a second, so the next 17 s bring it to 1,
		// where it is clamped.
		Assert.Equal (0.059, game.fillImage.fillAmount, 3);
		Engine.Run (17);
		Assert.Equal (1, game.fillImage.fillAmount);
		Assert.Equal (speed, bus.velocity.z);
	}

	[Fact]
	public void NitroBarDrainsWhileHeld () {
		// Nitro is built alone, outside any level scene. Its first frame resets the half-full bar
		// to 1 and hides the button.
		Nitro nitro = Scenes.Make ("Nitro").AddComponent<Nitro> ();
		nitro.fillImage = Scenes.Make ("NitroBar").AddComponent<Image> ();
		nitro.fillImage.fillAmount = 0.5f;
		nitro.nitroButton = Scenes.Make ("NitroButton");
		Engine.Step (0);
		Assert.Equal (1, nitro.fillImage.fillAmount);
		Assert.False (nitro.nitroButton.activeSelf);
		nitro.NitroButtonClicked (true);
		Engine.Run (1);
		// Held for 60 frames, the bar loses 0.06, or 0.001 a frame. Once released it stays put
		// rather than refilling.
		Assert.Equal (0.94, nitro.fillImage.fillAmount, 3);
		nitro.NitroButtonClicked (false);
		Engine.Run (1);
		Assert.Equal (0.94, nitro.fillImage.fillAmount, 3);
	}

	[Fact]
	public void NextLoadsTheNextLevelUpToTen () {
		Level (9).GameCompleteDialog.GetComponent<GameCompleteScript> ().NextButtonClicked ();
		Assert.Equal (1, Time.timeScale);
		// Next on level 9 loads Level10. Next on level 10 goes to MainMenu with CurrentLevel 11.
		Loads ("Level10");
		Engine.Step (0);
		GameCompleteScript complete = Find<GameplayScript> ().GameCompleteDialog.GetComponent<GameCompleteScript> ();
		complete.NextButtonClicked ();
		Loads ("MainMenu");
		Assert.Equal (11, PlayerPrefs.GetInt ("CurrentLevel"));
		complete.HomeButtonClicked ();
		Loads ("MainMenu");
	}

	[Fact]
	public void FailDialogRestartsOrGoesHome () {
		GameplayScript game = Level (4);
		GameFailScript fail = game.GameFailDialog.GetComponent<GameFailScript> ();
		// Time is stopped by hand here to show that Restart puts the scale back to 1.
		Time.timeScale = 0;
		fail.RestartButtonClicked ();
		Assert.Equal (1, Time.timeScale);
		Loads ("Level4");
		Engine.Step (0);
		// Step (0) applied the reload, so a new GameplayScript exists, while the old dialog's
		// script is still held and its Home still loads the menu.
		Assert.NotSame (game, Find<GameplayScript> ());
		UnityEngine.Advertisements.Advertisement.Initialize ("game", true);
		fail.HomeButtonClicked ();
		Assert.Contains ("Advertisement.Show", output.ToString ());
		Loads ("MainMenu");
	}

	[Fact]
	public void StuntFinishCompletesUnlessTheLevelFailed () {
		GameplayScript game = Level (1);
		game.ShowGameButtons ();
		// At 118 s, 2 s remain of the 120 s LevelTime, so the finish is reached before time runs
		// out.
		Engine.Run (118);
		GameObject.Find ("Finish").SendMessage ("OnTriggerEnter", Tagged ("Player"));
		Assert.True (StuntFinalPosition.isOver);
		Assert.Equal (new [] { false, false, false }, Shown (game.GameButtons));
		Assert.Equal ("Level Accomplished !!!!", game.gameText.text);
		// Five more seconds pass the timer's end, yet the fail dialog stays shut and its sound
		// stays silent because the level completed first.
		Engine.Run (5);
		Assert.Equal (new [] { true, false }, Shown (game.GameCompleteDialog, game.GameFailDialog));
		Assert.False (Sound ("LevelFailsound").isPlaying);

		game = Level (1);
		// At 121 s the level has already failed, so the finish trigger completes nothing and
		// isOver stays false.
		Engine.Run (121);
		GameObject.Find ("Finish").SendMessage ("OnTriggerEnter", Tagged ("Player"));
		Assert.False (StuntFinalPosition.isOver);
		Assert.Equal ("Level Failed", game.gameText.text);
	}
}
