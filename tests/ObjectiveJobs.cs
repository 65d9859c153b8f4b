/*
 * Tests the level objective scripts. Each test either opens a level through Level, which also
 * dismisses its objective dialog, or builds a script on a new object with Build. It fakes physics
 * by sending OnTriggerEnter, OnTriggerExit or OnCollisionEnter messages with colliders made by
 * Tagged. Objectives are judged by counter texts such as "1 /2", by the game buttons hiding, and
 * by the GameplayScript complete dialog appearing after a delay, which CompletesAfter checks
 * around its deadline. Later tests cover timed helpers, such as flashing lights, flame sprites and
 * delayed collider enabling, by stepping simulated time and sampling state between steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ObjectiveJobs : Play {

	static void Enter (Component trigger, Collider other) {
		// Calls the trigger handler by message on the trigger's own object, the way the physics
		// engine would, passing other as the entering collider.
		trigger.gameObject.SendMessage ("OnTriggerEnter", other);
	}

	/// <summary>
	/// The last 0.2 s in one slow frame, so an invoke scheduled more than once shows.
	/// </summary>
	static void CompletesAfter (float seconds, GameplayScript game) {
		// Runs to 0.1 s before the expected delay and requires the dialog to still be hidden. One
		// 0.2 s frame then crosses the deadline, so for 3 the check spans 2.9 to 3.1 s.
		Engine.Run (seconds - 0.1f);
		Assert.False (game.GameCompleteDialog.activeSelf);
		Engine.Step (0.2f);
		Assert.True (game.GameCompleteDialog.activeSelf);
	}

	[Fact]
	public void TwentyBoxesCompleteTheLevel () {
		GameplayScript game = Level (1);
		game.ShowGameButtons ();
		GameObject bus = GameObject.Find ("Bus1");
		for (int i = 1; i <= 19; i++)
			bus.SendMessage ("OnCollisionEnter", new Collision (GameObject.Find ("Box" + i)));
		// Hitting Box1 again does not count: after 20 collisions with 19 different boxes the text
		// still reads 19.
		bus.SendMessage ("OnCollisionEnter", new Collision (GameObject.Find ("Box1")));
		Assert.Equal ("19 /20", bus.GetComponent<Level1Script> ().boxCount.text);
		Assert.True (game.GameButtons [0].activeSelf);
		// The twentieth different box hides all three game buttons, and the level completes three
		// seconds later.
		bus.SendMessage ("OnCollisionEnter", new Collision (GameObject.Find ("Box20")));
		Assert.Equal (new [] { false, false, false }, Shown (game.GameButtons));
		CompletesAfter (3, game);
	}

	[Fact]
	public void SecondWallCompletesTheLevel () {
		GameplayScript game = Level (2);
		game.ShowGameButtons ();
		JumpThroughWallScript walls = Scenes.Make ("Walls").AddComponent<JumpThroughWallScript> ();
		// Fields are filled before the first step so the script starts with them set.
		walls.totalwallcount = 2;
		walls.totalwallstext = Scenes.Make ("WallCount").AddComponent<Text> ();
		Engine.Step (0);
		// Each Player entry counts one wall. The same collider entering twice is enough to finish
		// the level.
		Enter (walls, Tagged ("Player"));
		Assert.Equal ("1 /2", walls.totalwallstext.text);
		Assert.True (game.GameButtons [0].activeSelf);
		Enter (walls, Tagged ("Player"));
		Assert.False (game.GameButtons [0].activeSelf);
		CompletesAfter (3, game);
	}

	[Fact]
	public void ThirdRingCompletesTheLevel () {
		GameplayScript game = Level (3);
		RingsScript rings = Scenes.Make ("Rings").AddComponent<RingsScript> ();
		rings.totalringcount = 3;
		rings.ringCount = Scenes.Make ("RingCount").AddComponent<Text> ();
		rings.basketcheck = new Material ();
		Engine.Step (0);
		// Three basket-tagged objects with disabled renderers. Entering one enables its renderer
		// and sets basketcheck as its material.
		MeshRenderer[] baskets = new MeshRenderer [3];
		for (int i = 0; i < 3; i++) {
			baskets [i] = Tagged ("basket").gameObject.AddComponent<MeshRenderer> ();
			baskets [i].enabled = false;
		}
		Enter (rings, baskets [0].GetComponent<Collider> ());
		// A second entry by the same basket still reads 1 /3, so each basket counts once.
		Enter (rings, baskets [0].GetComponent<Collider> ());
		Assert.True (baskets [0].enabled);
		Assert.Same (rings.basketcheck, baskets [0].material);
		Assert.Equal ("1 /3", rings.ringCount.text);
		Enter (rings, baskets [1].GetComponent<Collider> ());
		Assert.Equal ("2 /3", rings.ringCount.text);
		Enter (rings, baskets [2].GetComponent<Collider> ());
		CompletesAfter (3, game);
	}

	[Fact]
	public void TenthBarrierCompletesTheLevel () {
		GameplayScript game = Level (4);
		KinameticHandler barriers = Scenes.Make ("Barriers").AddComponent<KinameticHandler> ();
		barriers.totalbarrierscount = 10;
		barriers.barriersCount = Scenes.Make ("BarrierCount").AddComponent<Text> ();
		// Two child rigid bodies start kinematic, and the first Player entry releases both.
		Rigidbody[] parts = { Scenes.Make ("Left", barriers.gameObject).AddComponent<Rigidbody> (), Scenes.Make ("Right", barriers.gameObject).AddComponent<Rigidbody> () };
		parts [0].isKinematic = parts [1].isKinematic = true;
		Engine.Step (0);
		Collider player = Tagged ("Player");
		Enter (barriers, player);
		Assert.False (parts [0].isKinematic || parts [1].isKinematic);
		Assert.Equal ("1 /10", barriers.barriersCount.text);
		// Entries 2 to 9 bring the count to 9 /10. The tenth completes the level, and the player
		// collider keeps its Player tag.
		for (int i = 2; i <= 9; i++)
			Enter (barriers, player);
		Assert.Equal ("9 /10", barriers.barriersCount.text);
		Enter (barriers, player);
		Assert.Equal ("Player", player.tag);
		CompletesAfter (3, game);
	}

	[Fact]
	public void CheckpointsShowInTurnAndStuntsTakeHealth () {
		GameplayScript game = Level (5);
		// Build fills checkpointParent, cpSound, healthBar and the other public fields with blank
		// objects.
		ScoreCounter score = Build<ScoreCounter> ();
		GameObject[] points = new GameObject [3];
		for (int i = 0; i < 3; i++) {
			// Three CP-tagged children of the checkpoint parent. After the first frame only the
			// first one is active.
			points [i] = Tagged ("CP").gameObject;
			points [i].transform.parent = score.checkpointParent.transform;
		}
		Engine.Step (0);
		Assert.Equal (new [] { true, false, false }, Shown (points));
		Enter (score, points [0].GetComponent<Collider> ());
		// Reaching a checkpoint destroys it, and a destroyed Unity object tests as false. It also
		// plays the sound and shows the next checkpoint.
		Assert.False (points [0]);
		Assert.True (score.cpSound.isPlaying);
		Assert.Equal (new [] { true, false }, Shown (points [1], points [2]));

		GameObject rock = Scenes.Make ("Rock");
		rock.tag = "Stunt";
		// Each Stunt collision removes a quarter of the health: three hits leave 0.25 and the
		// fourth fails the level.
		for (int hit = 1; hit <= 3; hit++)
			score.gameObject.SendMessage ("OnCollisionEnter", new Collision (rock));
		Assert.Equal (0.25, score.healthBar.fillAmount, 3);
		Assert.Equal ("", game.gameText.text);
		score.gameObject.SendMessage ("OnCollisionEnter", new Collision (rock));
		Assert.Equal ("Level Failed", game.gameText.text);
		// The text is cleared and a fifth hit follows: the failure is not announced a second time.
		game.gameText.text = "";
		score.gameObject.SendMessage ("OnCollisionEnter", new Collision (rock));
		Assert.Equal ("", game.gameText.text);
	}

	[Fact]
	public void BusStopParksThenThePassengerBoards () {
		GameplayScript game = Level (6);
		FinalPositionScript stop = Build<FinalPositionScript> ();
		stop.transform.position = new Vector3 (5, 0, 7);
		// Four empty slots, which the script has filled by the time parking finishes.
		stop.Buses = new GameObject [4];
		stop.parkingImage.fillAmount = 0;
		stop.parkingImage.gameObject.SetActive (false);
		stop.ParkingCamera.SetActive (false);
		GameObject spot = Scenes.Make ("spot", stop.gameObject);
		GameObject arrow = Scenes.Make ("arrow", stop.gameObject);
		stop.Characters.transform.parent = stop.transform;
		stop.Characters.SetActive (false);
		Animator walker = Scenes.Make ("Passenger", stop.Characters).AddComponent<Animator> ();
		Engine.Step (0);
		Collider bus = GameObject.Find ("Bus1").GetComponent<Collider> ();
		// A bus entering starts filling the parking image. Leaving at 0.5 s resets it to 0 and
		// hides it.
		Enter (stop, bus);
		Assert.True (stop.parkingImage.gameObject.activeSelf);
		Engine.Run (0.5f);
		Assert.Equal (0.5, stop.parkingImage.fillAmount, 1);
		stop.gameObject.SendMessage ("OnTriggerExit", bus);
		Assert.Equal (0, stop.parkingImage.fillAmount);
		Assert.False (stop.parkingImage.gameObject.activeSelf);

		// Staying 1.1 s finishes parking: every bus is kinematic at the stop's position, the
		// parking camera replaces the main one, and the spot and arrow hide. After another 1.5 s
		// the characters appear and walk.
		Enter (stop, bus);
		Engine.Run (1.1f);
		foreach (GameObject b in stop.Buses) {
			Assert.Equal (new Vector3 (5, 0, 7), b.transform.position);
			Assert.True (b.GetComponent<Rigidbody> ().isKinematic);
		}
		Assert.Equal (new [] { false, true, false, false, false }, Shown (stop.MainCamera, stop.ParkingCamera, spot, arrow, stop.Characters));
		Engine.Run (1.5f);
		Assert.True (stop.Characters.activeSelf);
		Assert.True (walker.GetBool ("walk"));

		GameObject door = Scenes.Make ("BusDoor");
		door.AddComponent<BusDoorScript> ();
		// The player at the door does not complete the level. A Passenger does, two frames later,
		// and cash becomes 3000.
		door.SendMessage ("OnTriggerEnter", Tagged ("Player"));
		Engine.Step (0);
		Assert.False (game.GameCompleteDialog.activeSelf);
		door.SendMessage ("OnTriggerEnter", Tagged ("Passenger"));
		Engine.Step (0);
		Engine.Step (0);
		Assert.True (game.GameCompleteDialog.activeSelf);
		Assert.Equal (3000, PlayerPrefs.GetInt ("UserCash"));
	}

	[Fact]
	public void HotelParkingTurnsTheBusAndCompletes () {
		// Bus 2 is selected, and car2 and car2com both point at Bus2.
		PlayerPrefs.SetInt ("SelectedBus", 2);
		GameplayScript game = Level (7);
		game.ShowGameButtons ();
		Hotelfinallparking hotel = Build<Hotelfinallparking> ();
		hotel.car2 = hotel.car2com = GameObject.Find ("Bus2");
		hotel.parkingimage.fillAmount = 0;
		hotel.parkingimage.enabled = false;
		GameObject path = Scenes.Make ("parking path", hotel.gameObject);
		Collider car = Tagged ("sitcar");
		// A sitcar entry shows the parking image. Leaving after 0.5 s resets and hides it.
		Enter (hotel, car);
		Assert.True (hotel.parkingimage.enabled);
		Engine.Run (0.5f);
		hotel.gameObject.SendMessage ("OnTriggerExit", car);
		Assert.Equal (0, hotel.parkingimage.fillAmount);
		Assert.False (hotel.parkingimage.enabled);

		// Staying 1.1 s parks the bus: Bus2 is kinematic and turned, the buttons and path hide,
		// the camera stops following velocity and the image hides. Completion comes six seconds
		// later with 3500 cash.
		Enter (hotel, car);
		Engine.Run (1.1f);
		Assert.True (hotel.car2.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (hotel.car2com.transform.eulerAngles.y > 0);
		Assert.Equal (new [] { false, false, false, false }, Shown (game.GameButtons [0], game.GameButtons [1], game.GameButtons [2], path));
		Assert.False (Find<EVP.VehicleCameraController> ().smoothFollowSettings.followVelocity);
		Assert.False (hotel.parkingimage.enabled);
		CompletesAfter (6, game);
		Assert.Equal (3500, PlayerPrefs.GetInt ("UserCash"));
	}

	[Fact]
	public void ArrivalOpensTheValetDialogAndHandsOver () {
		Level (8);
		ExitCarScript exit = Build<ExitCarScript> ();
		ParkingboyScript valet = Build<ParkingboyScript> ();
		valet.gameObject.AddComponent<BoxCollider> ();
		GameObject hotel = Scenes.Make ("HotelParking");
		hotel.AddComponent<BoxCollider> ();
		hotel.AddComponent<HotelParkingScript> ();
		// The valet objects start hidden so the test can see what each step turns on.
		foreach (GameObject o in new [] { valet.parkingboydialouge, valet.parkingboyoriginal, valet.finalparkingpath, valet.parkingcharacters, valet.parkingcamera, valet.businessmankey, valet.valletboykey })
			o.SetActive (false);
		// Both the hotel trigger and the valet trigger open the valet dialog.
		hotel.SendMessage ("OnTriggerEnter", Tagged ("sitcar"));
		Assert.True (valet.parkingboydialouge.activeSelf);
		valet.parkingboydialouge.SetActive (false);
		Enter (valet, Tagged ("parkingboy"));
		Assert.True (valet.parkingboydialouge.activeSelf);

		// OK starts the handover: characters, parking camera and the businessman's key are shown,
		// and the player's controls and both colliders are turned off. At 1.3 s the key passes to
		// the valet. At 3.1 s the parking camera closes and the valet becomes the exit script's
		// player.
		valet.parkingboyokbuttonclicked ();
		Assert.Equal (new [] { true, true, true, false, false, false, false, false, false }, Shown (valet.parkingcharacters, valet.parkingcamera, valet.businessmankey, valet.parkingboydialouge, valet.fakeparkingboy, valet.myplayer, valet.parkingboypath, valet.arrow, valet.maincamerahandle));
		Assert.False (valet.GetComponent<BoxCollider> ().enabled || hotel.GetComponent<BoxCollider> ().enabled);
		Engine.Run (1.3f);
		Assert.Equal (new [] { false, true }, Shown (valet.businessmankey, valet.valletboykey));
		Engine.Run (1.8f);
		Assert.Equal (new [] { false, true, false, true, true }, Shown (valet.parkingcamera, valet.maincamerahandle, valet.parkingcharacters, valet.parkingboyoriginal, valet.finalparkingpath));
		Assert.Same (valet.parkingboycamerapivot.transform, Find<EVP.VehicleCameraController> ().target);
		Assert.Same (valet.parkingboyoriginal, exit.player);
		Assert.Same (valet.parkingboyoriginalcom, exit.playerCom);
	}

	[Fact]
	public void ExitCarPutsThePlayerBesideTheBus () {
		PlayerPrefs.SetInt ("SelectedBus", 3);
		GameplayScript game = Level (8);
		game.ShowGameButtons ();
		ExitCarScript exit = Build<ExitCarScript> ();
		// With bus 3 selected, playerPos3 is where the player is placed.
		exit.player.SetActive (false);
		exit.joystick.SetActive (false);
		exit.playerPos3.position = new Vector3 (1, 2, 3);
		// Exiting shows the player and joystick, hides the car controls and points the camera at
		// playerCom. All four cars stay kinematic until CarKinematicFalse.
		exit.ExitCarClicked ();
		Assert.Equal (new [] { true, true, false, false, false, false, false }, Shown (exit.player, exit.joystick, exit.exitCarButton, exit.speedmeter, game.GameButtons [0], game.GameButtons [1], game.GameButtons [2]));
		Assert.Equal (new Vector3 (1, 2, 3), exit.player.transform.position);
		EVP.VehicleCameraController camera = Find<EVP.VehicleCameraController> ();
		Assert.Same (exit.playerCom.transform, camera.target);
		Assert.False (camera.smoothFollowSettings.followVelocity);
		Rigidbody[] cars = { exit.carKinematic1, exit.carKinematic2, exit.carKinematic3, exit.carKinematic4 };
		Assert.All (cars, car => Assert.True (car.isKinematic));
		exit.CarKinematicFalse ();
		Assert.All (cars, car => Assert.False (car.isKinematic));
	}

	[Fact]
	public void ChallanThenDanceOrNot () {
		GameplayScript game = Level (8);
		ExitCarScript exit = Build<ExitCarScript> ();
		ChallanPositionScript challan = Build<ChallanPositionScript> ();
		challan.challandialouge.SetActive (false);
		challan.passengercharacter.SetActive (false);
		Animator passenger = challan.passengercharacter.AddComponent<Animator> ();
		passenger.enabled = false;
		exit.DanceDialog.SetActive (false);
		exit.FakePoliceMan.SetActive (false);
		exit.Dancesound.enabled = false;
		exit.PlayerAnimator.transform.position = new Vector3 (4, 0, 6);
		GameObject harry = Scenes.Make ("Harry", exit.PlayerAnimator);
		// Non-zero stick values, so the challan can be seen resetting them to zero.
		PlayerPrefs.SetFloat ("JoyStickValX", 0.7f);
		PlayerPrefs.SetFloat ("JoyStickValY", -0.3f);
		Collider fine = Tagged ("challan");
		// The first entry zeroes the stick, hides it and shows the dialog. A second entry with the
		// joystick back on leaves it on, so this happens once.
		Enter (challan, fine);
		Assert.Equal (new [] { 0f, 0f }, new [] { PlayerPrefs.GetFloat ("JoyStickValX"), PlayerPrefs.GetFloat ("JoyStickValY") });
		Assert.Equal (new [] { false, true }, Shown (exit.MyJoystick, challan.challandialouge));
		exit.MyJoystick.SetActive (true);
		Enter (challan, fine);
		Assert.True (exit.MyJoystick.activeSelf);

		// OK closes the dialog, hides the path, shows the passenger, enables its animator and
		// turns off the GP sound. 1.1 s later the dance prompt opens.
		exit.OkButtonclicked ();
		Assert.Equal (new [] { false, false, true }, Shown (challan.challandialouge, challan.parkingpath, challan.passengercharacter));
		Assert.True (passenger.enabled);
		Assert.False (exit.GPsound.enabled);
		Engine.Run (1.1f);
		Assert.True (exit.DanceDialog.activeSelf);
		// After Yes and 1.1 s, the dance sound is on, Harry is unparented and the fake policeman
		// takes the player's place and position. The level completes 16.9 s after that, 18 s after
		// Yes.
		exit.DanceDialogYesButtonClicked ();
		Assert.False (exit.DanceDialog.activeSelf);
		Engine.Run (1.1f);
		Assert.True (exit.Dancesound.enabled);
		Assert.Null (harry.transform.parent);
		Assert.Equal (new [] { true, false }, Shown (exit.FakePoliceMan, exit.PlayerAnimator));
		Assert.Equal (new Vector3 (4, 0, 6), exit.FakePoliceMan.transform.position);
		CompletesAfter (16.9f, game);

		game.GameCompleteDialog.SetActive (false);
		// The time scale is set back to 1 before the No path, so its two-second completion runs at
		// normal speed.
		Time.timeScale = 1;
		exit.DanceDialogNoButtonClicked ();
		CompletesAfter (2, game);
	}

	[Fact]
	public void ArrivingCarRaisesTheCamera () {
		Level (8);
		OffRoundAngle angle = Scenes.Make ("OffRoundAngle").AddComponent<OffRoundAngle> ();
		EVP.VehicleCameraController camera = Find<EVP.VehicleCameraController> ();
		Enter (angle, Tagged ("Player"));
		// A Player entry leaves the camera height at 0. A sitcar entry raises it to 2.81.
		Assert.Equal (0, camera.smoothFollowSettings.height);
		Enter (angle, Tagged ("sitcar"));
		Assert.Equal (2.81f, camera.smoothFollowSettings.height);
	}

	[Fact]
	public void CarPointerFollowsTheSelectedBus () {
		PlayerPrefs.SetInt ("SelectedBus", 2);
		Level (1);
		Transform bus = GameObject.Find ("Bus2").transform;
		bus.position = new Vector3 (3, 1, 4);
		bus.eulerAngles = new Vector3 (0, 45, 0);
		GameObject pointer = Scenes.Make ("CarPointer");
		pointer.transform.position = new Vector3 (0, 10, 0);
		pointer.AddComponent<CarPointerScript> ();
		Engine.Step (0);
		// The pointer copies the bus's x and z but keeps its own height of 10. It takes the bus's
		// yaw, with 90 on z.
		Assert.Equal (new Vector3 (3, 10, 4), pointer.transform.position);
		Assert.Equal (new Vector3 (0, 45, 90), pointer.transform.eulerAngles);
	}

	[Fact]
	public void TrafficCollidersEnableAfterOneSecond () {
		BoxCollider[] cars = { Scenes.Make ("Car1").AddComponent<BoxCollider> (), Scenes.Make ("Car2").AddComponent<BoxCollider> () };
		cars [0].enabled = cars [1].enabled = false;
		Scenes.Make ("Traffic").AddComponent<EnableTrafficColliders> ().trafficCars = cars;
		Engine.Step (0);
		// The colliders are still off at 0.9 s and are on by 1.1 s.
		Engine.Run (0.9f);
		Assert.Equal (new [] { false, false }, new [] { cars [0].enabled, cars [1].enabled });
		Engine.Run (0.2f);
		Assert.Equal (new [] { true, true }, new [] { cars [0].enabled, cars [1].enabled });
	}

	[Fact]
	public void PoliceLightsFlashBlueThenRed () {
		LensFlayerHandlerScript lights = Scenes.Make ("PoliceCar").AddComponent<LensFlayerHandlerScript> ();
		lights.car1BL = Scenes.Make ("Blue").AddComponent<LensFlare> ();
		lights.car1RL = Scenes.Make ("Red").AddComponent<LensFlare> ();
		lights.car1BL.enabled = lights.car1RL.enabled = false;
		Engine.Step (0);
		// The half-step offset puts each sample in the middle of an interval. Sampled at 0.05,
		// 0.15, up to 1.05 s, the lights show two blue flashes, then two red, repeating every
		// second.
		Engine.Run (0.05f);
		string seen = "";
		for (int i = 0; i < 11; i++) {
			seen += lights.car1BL.enabled ? "B" : lights.car1RL.enabled ? "R" : "-";
			Engine.Run (0.1f);
		}
		Assert.Equal ("B-B--R-R--B", seen);
	}

	[Fact]
	public void FlameCyclesItsFourSprites () {
		FlameAnimation flame = Scenes.Make ("Flame").AddComponent<FlameAnimation> ();
		flame.Flame = Scenes.Make ("FlameImage").AddComponent<Image> ();
		flame.Flame.enabled = false;
		Sprite[] sprites = { flame.flame1 = new Sprite (), flame.flame2 = new Sprite (), flame.flame3 = new Sprite (), flame.flame4 = new Sprite () };
		Engine.Step (0);
		Assert.False (flame.Flame.enabled);
		// Each 0.03 s frame shows the next sprite. After the fourth the image is off for one
		// frame, then the cycle starts again.
		foreach (int shown in new [] { 0, 1, 2, 3, -1, 0 }) {
			Engine.Step (0.03f);
			Assert.Equal (shown >= 0, flame.Flame.enabled);
			if (shown >= 0)
				Assert.Same (sprites [shown], flame.Flame.sprite);
		}
	}

	[Fact]
	public void HorizontalAxisDrivesTheRider () {
		Animator rider = Scenes.Make ("Rider").AddComponent<Animator> ();
		rider.gameObject.AddComponent<RideAnimation> ();
		Input.SetAxis ("Horizontal", -0.5f);
		Engine.Step (0);
		// The animator float r copies the horizontal axis.
		Assert.Equal (-0.5f, rider.GetFloat ("r"));
	}

	[Fact]
	public void CollisionsAreLogged () {
		GameObject bus = Scenes.Make ("Bus");
		bus.AddComponent<CollisionDetection> ();
		bus.SendMessage ("OnCollisionEnter", new Collision (Scenes.Make ("Wall")));
		// Any collision prints Colliding.
		Assert.Contains ("Colliding", output.ToString ());
	}
}
