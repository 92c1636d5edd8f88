using UnityEngine;

public class MainMenuScriptNew : MonoBehaviour {

	// True while the main menu's sound is switched off; the level selection and the gameplay scene
	// hide their sound objects then.
	public static bool isSoundOff;

	// The sound button toggles the flag.
	public void SoundButtonClicked(){
		isSoundOff=!isSoundOff;
	}
}
