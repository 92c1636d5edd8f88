using UnityEngine;

public class playercontroller : MonoBehaviour {

	// Coins of this run; Start resets it because statics survive a scene reload.
	public static int coinscore;

	void Start () {
		coinscore=0;
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag.Equals("Coin")){
			coinscore++;
			other.gameObject.SetActive(false);
		}
		if(other.gameObject.tag.Equals("Finish")){
			FindObjectOfType<GameplayScript>().GameCompleteForAdsCalling();
		}
	}
}
