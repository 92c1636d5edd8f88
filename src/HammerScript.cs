/*
 * Fails the level when the player enters this trigger. It hides the game buttons, starts
 * GameplayScript's fail sequence and, on the next Update, enables the camera's CameraShake for 2
 * seconds.
 */
using UnityEngine;

public class HammerScript : MonoBehaviour {

	public GameObject cam;
	private bool iscamshake=false;

	// Update is called once per frame
	void Update () {
		if(iscamshake){
			iscamshake=false;
			cam.GetComponent<CameraShake>().enabled=true;
			Invoke("ShakeDisable",2);
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag.Equals("Player")){
			iscamshake=true;
			FindObjectOfType<GameplayScript>().HideGameButtons();
			FindObjectOfType<GameplayScript>().GameFailForAdsCalling();
		}
	}
	
	void ShakeDisable(){
		cam.GetComponent<CameraShake>().enabled=false;
	}
}
