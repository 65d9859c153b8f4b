/*
 * Turns a trigger zone into a parking spot. When the Player-tagged collider stays inside, a radial
 * image fills over about one second. Then every bus is snapped onto the spot, the view switches to
 * the parking camera, and the passengers start walking 1.5 seconds later. Separately, the level
 * completes once the shared static PassengerCount reaches 1, which is reset to 0 in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class FinalPositionScript : MonoBehaviour {

    bool isInParkingPosition;
    bool isReadyTostartParking;
    public Image parkingImage;
    public GameObject MainCamera;
    public GameObject ParkingCamera;
    public GameObject[] Buses;
    public static int PassengerCount;

    bool isPassengerIsInTheBus;

    public GameObject Characters;
	// Use this for initialization
	void Start () {

        GameObject parent = GameObject.Find("Cars");
        // Takes the first four children of the Cars object, so Buses needs at least four slots and
        // Cars at least four children.
        for (int i = 0; i < 4; i++)
        {
            Buses[i] = parent.transform.GetChild(i).gameObject;
        }
        PassengerCount = 0;
        isPassengerIsInTheBus = false;
        isInParkingPosition = false;
        isReadyTostartParking = false;
	}
	
	// Update is called once per frame
	void Update () {
	
        if (isInParkingPosition == true)
        {
            // fillAmount grows by Time.deltaTime per frame, so going from 0 to 1 takes about one
            // second of game time; isReadyTostartParking makes ActivateParking run only once.
            if (parkingImage.fillAmount < 1 && isReadyTostartParking == false)
            {
                parkingImage.fillAmount = parkingImage.fillAmount + Time.deltaTime;
            }
            else if (isReadyTostartParking == false)
            {
                ActivateParking();
            }
        }
        if (PassengerCount == 1)
        {
            // isPassengerIsInTheBus guards DriveBusAgain so ShowGameComplete is called once, not
            // every frame while the count stays 1.
            if (isPassengerIsInTheBus == false)
            {
                DriveBusAgain();
            }
        }
	}
    void DriveBusAgain()
    {
        isPassengerIsInTheBus = true;
        FindObjectOfType<GameplayScript>().ShowGameComplete();
    }

    void ActivateParking()
    {
        parkingImage.fillAmount = 0;
        isReadyTostartParking = true;
        foreach (GameObject b in Buses)
        {
            // Each bus keeps its own height but takes the spot's x, z and rotation, so whichever
            // bus is in use lands aligned with the spot.
            b.transform.position = new Vector3(transform.position.x, b.transform.position.y, transform.position.z);
            b.transform.rotation = transform.rotation;
            b.GetComponent<Rigidbody>().isKinematic = true;
        }
        MainCamera.SetActive(false);
        ParkingCamera.SetActive(true);
        GameObject arrow = transform.FindChild("arrow").gameObject;
        arrow.SetActive(false);
        GameObject spot = transform.GetChild(0).gameObject;
        spot.SetActive(false);
        Invoke("DoorOpenButtonClicked", 1.5f);
    }

    public void DoorOpenButtonClicked()
    {
        Characters.SetActive(true);
        GameObject chars = transform.FindChild("Characters").gameObject;
        chars.transform.GetChild(0).GetComponent<Animator>().SetBool("walk", true);
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            isInParkingPosition = true;
            parkingImage.gameObject.SetActive(true);
        }
    }
    
    void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            isInParkingPosition = false;
            // Leaving the zone before the fill completes resets progress, so the full second must
            // be spent inside in one go.
            parkingImage.fillAmount = 0;
            parkingImage.gameObject.SetActive(false);
        }
    }
}
