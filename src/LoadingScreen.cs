using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	// Shows the loading screen this script sits on and opens the gameplay scene.
	public void loadingscreen(){
		gameObject.SetActive(true);
		Application.LoadLevel("Gameplay");
	}
}
