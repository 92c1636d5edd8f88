using UnityEngine;

public class MainMenuScriptNew : MonoBehaviour {

	// The main menu's sound flag, read by the level selection and the gameplay scene.
	public static bool isSoundOn;

	// The sound button toggles the flag.
	public void SoundButtonClicked(){
		isSoundOn=!isSoundOn;
	}
}
