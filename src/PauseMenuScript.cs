using UnityEngine;

public class PauseMenuScript : MonoBehaviour {

	// True while the pause dialog this script sits on is open; GameplayScript holds the clock then.
	public static bool isGamePaused;
	public GameObject Bike;

	void OnEnable(){
		isGamePaused=true;
	}

	void OnDisable(){
		isGamePaused=false;
	}

	// Closes the dialog and lets the bike go again.
	public void ResumeButtonClicked(){
		Bike.GetComponent<Rigidbody>().isKinematic=false;
		gameObject.SetActive(false);
	}
}
