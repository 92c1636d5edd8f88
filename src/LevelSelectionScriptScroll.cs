using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScriptScroll : MonoBehaviour {

	//In Start
	void Start () {
		Time.timeScale=1;
				
	}

	//In level button clicked
	public void LevelButtonClicked(int level)
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		//Save selected level
		PlayerPrefs.SetInt("CurrentLevel",level+1);
		GameObject.Find("Loading").GetComponent<Image>().enabled=true;
		Application.LoadLevel("Environment Selection");
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	
	
		//In Back button clicked
	public void BackButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Application.LoadLevel("MainMenu");
	}
}
