using UnityEngine;

using UnityEngine.UI;

public class LevelManagerScript : MonoBehaviour {

	
	private GameObject LevelParent;
	public Text LevelText;
    
	// Use this for initialization
	void Start () {
      
        // Found by name, so a scene object called "Levels" is required.
        LevelParent = GameObject.Find("Levels"); 
      	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
