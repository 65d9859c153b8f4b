/*
 * Keeps a pointer over the chosen vehicle. Start picks child SelectedBus - 1 of the "Cars" object
 * (bus 1, also the default, is child 0), and Update copies that car's x, z and yaw while keeping
 * the pointer's own height and a fixed z-roll of 90.
 */
using UnityEngine;

public class CarPointerScript : MonoBehaviour {

	 
	GameObject CarsParent;
	GameObject SelectedCar;
	// Use this for initialization
	void Start () {
		 
		CarsParent = GameObject.Find ("Cars");
		int bus = PlayerPrefs.GetInt ("SelectedBus", 1);
		bus--;
		SelectedCar = CarsParent.transform.GetChild (bus).gameObject;


	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3 (SelectedCar.transform.position.x, transform.position.y, SelectedCar.transform.position.z);
		transform.eulerAngles= new Vector3 (transform.eulerAngles.x, SelectedCar.transform.eulerAngles.y, 90);
	}
}
