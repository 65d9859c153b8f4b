using UnityEngine;

public class EnvironmentHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void BackButtonClicked ()
	{
		Application.LoadLevel ("MainMenu");
	}

	public void  EnvironmentButtonClicked (int index) {
		// Static, so the choice survives the load into BusSelection.
		GameConstants.enviormentNo = index;
		Application.LoadLevel ("BusSelection");
	}
}
