/*
 * Builds the level-select screen from saved progress and saves the chosen level before loading.
 * Start locks all ten slots, then unlocks the first totalLevels of them, disables the buttons
 * after those, and lights each unlocked level's saved star count. Example: totalLevels 3 leaves
 * levels 1-3 playable and disables buttons 4-10.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {

    
    private GameObject[] locks;
    public GameObject[] Stars;
    private int selectedLevel;
    public GameObject[] buttondisabled;
    public LoadingScreen loadingscreenscript;
    public GameObject sound;
    public GameObject Locks;
    public GameObject logo,mainbtn,LevelParent; 
	//Use this for Initialization
	void Start () {
		
		int p = PlayerPrefs.GetInt("CurrentLevel") ;
		print ("currentlevel"+p);
        Time.timeScale = 1;
        // Fixed at ten slots, so Locks and LevelParent each need at least ten children.
        locks = new GameObject[10];
        int totallevels = PlayerPrefs.GetInt("totalLevels",1);
	    print ("totallevels"+totallevels);
        
        //Set selected levels as total available or completed levels
        selectedLevel = totallevels - 1;
	    print ("selected level = " + selectedLevel);
        
        //Find locks
		for (int i = 0; i < 10; i++)
		{
			locks[i] = Locks.transform.GetChild(i).gameObject;
	
		}
		for(int i =0;i<10;i++)
		{
			locks[i].SetActive(true);
			
			// Each level entry's third child holds its Button.
			LevelParent.transform.GetChild(i).transform.GetChild(2).GetComponent<Button>().enabled=true;
			
			
		}
		
		for(int i=0;i<totallevels && i<10;i++)
		{
			
			locks[i].SetActive(false);
			
		}
		
		// If totalLevels is 10 or more, this loop doesn't run and every button stays enabled.
		for(int i=totallevels;i<10;i++)
		{
			
			LevelParent.transform.GetChild(i).transform.GetChild(2).GetComponent<Button>().enabled=false;
		}
		
		for(int j=0;j<totallevels && j<Stars.Length;j=j+1){
		
		// Star keys are one-based. The saved count decides how many star children to show, so a
		// level's Stars entry needs at least that many children.
		int noofstars = PlayerPrefs.GetInt("level" +(j+1) + "stars");
		
		for(int i=0;i<noofstars;i=i+1)
		{
			
			Stars[j].transform.GetChild(i).gameObject.SetActive(true);
		
		}
		
		}
		
		
		
	if(MainMenuScriptNew.isSoundOff){
		sound.SetActive(false);   
	}
	else{
		sound.SetActive(true);		
		}
	}


 public void LevelButtonClicked(int level)
 {
	GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
	PlayerPrefs.SetInt("CurrentLevel",level);
	// Hides the first four buttondisabled entries, so that array needs at least four.
	for (int i = 0;i <= 3;i++)
	{
		buttondisabled[i].SetActive(false);
	}
 		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
     	loadingscreenscript.loadingscreen();
	
	
	
 }
 
 public void SelectButtonClicked()
 {
	 GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
 }
 
 public void BackButtonClicked()
 {
	 GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
	 Application.LoadLevel("MainMenu 1");
	 logo.SetActive(false);
	 mainbtn.SetActive(true);
	 
 }
}
