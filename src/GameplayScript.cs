/*
 * Runs one level of the bike game. Start reads the saved level index, activates that level's
 * object and sets the bike's materials, spawn point, time limit and star values, then play waits
 * until ShowGameButtons sets isGameStarted. Update counts the limit down, and running out calls
 * ShowGameOver. The fail and complete sequences set isGameComplete at once, then after 2, 3 and 4
 * seconds show an interstitial, a wait image and the final dialog. ShowGameComplete advances the
 * saved level, records stars and unlocks one more level when the newest one was finished.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
    
public class GameplayScript : MonoBehaviour {

	
	public GameObject[] GameButtons;
	/// <summary>
	/// Static, so it outlives the scene and Start clears it on each load. Only ShowGameButtons sets
	/// it true, and that is what lets Update's countdown run.
	/// </summary>
	public static bool isGameStarted;
	/// <summary>
	/// Set true by the fail path, the complete path and the timeout, which keeps Update's timeout
	/// branch from firing once any end sequence has begun.
	/// </summary>
	public static bool isGameComplete;
	public Text TimeText;
	/// <summary>
	/// Seconds allowed. Start overwrites the Inspector value for indexes 0 to 9 and copies it into
	/// currentTime.
	/// </summary>
	public float LevelTime;
	/// <summary>
	/// Seconds left. Update counts it down, and ShowGameComplete passes it to StarClass.SetStars.
	/// </summary>
	private float currentTime;
	public Text leveltext;
	public GameObject GameCompleteDialog,GameFailDialog;
	public Text RewardText;
	public GameObject GPsound;
	
	/// <summary>
	/// Per-level values set in Start and handed to StarClass.SetStars alongside the remaining time.
	/// </summary>
	public float star1,star2,star3;
	/// <summary>
	/// Spawn points, indexed by the zero-based saved level.
	/// </summary>
	public Vector3[] Levelballposition;
	public GameObject pausedialouge;
	/// <summary>
	/// One root object per level; Start activates the entry at the saved index.
	/// </summary>
	public GameObject[] Levels;
	public GameObject Bike;
	/// <summary>
	/// Entries 0-5 fill the two mesh slots of the bike's child 1 in pairs, and entries 6-8 are the
	/// trail material for child 3.
	/// </summary>
	public Material[] mat;
	private int cash;
	public Text objectivetext;
	/// <summary>
	/// Static counters set per level in Start: countteleport by indexes 2, 7, 8 and 9, cratecount
	/// by 1, 3, 4, 5 and 6. Other levels leave whatever value was there before.
	/// </summary>
	public static int countteleport;
	public static int cratecount;
	public Material[] bikeMaterials;
	public Material[] trailMaterials;
	
	void Start()
    {
		// Zero-based index of the level to play, so 0 shows as "Level 1", and a missing key gives
		// 0. ShowGameComplete writes the next index here.
		int p = PlayerPrefs.GetInt("CurrentLevel") ;
		print ("currentlevel=" +p );
		cash=0;
		Bike.SetActive(true);
		// Statics survive scene reloads, so both flags are cleared before play.
		isGameStarted=false;
		isGameComplete=false;
		// Game buttons stay hidden until ShowGameButtons starts play.
		HideGameButtons();
			if(MainMenuScriptNew.isSoundOff){	
				GPsound.SetActive(false); 
			 }
			 else{
				 GPsound.SetActive(true); 
				 
				 }
	
		// Each block below configures one level. An index outside 0-9 matches none, leaving
		// LevelTime and the star values at their Inspector values and no level active.
		if(p==0)
		{
			// The edited material arrays are assigned back to the renderers below. Indexes 0, 1
			// and 5 use mat 0, 1 and 6; indexes 2-4 use mat 2, 3 and 7; indexes 6-9 use mat 4, 5
			// and 8.
			bikeMaterials=Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials;
			bikeMaterials[0]=mat[0];
			bikeMaterials[1]=mat[1];
			trailMaterials=Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials;
			trailMaterials[0]=mat[6];
			Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials=trailMaterials;
			Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials=bikeMaterials;
			
			
			Levels[0].SetActive(true);
			leveltext.text="Level 1";
			
			print ("currentLEVEL"+p);
			star1=60f;
			star2=30f;
			star3=1f;
			
			
			
			
			// Levelballposition needs an entry at index p for this to succeed.
			Bike.transform.position=Levelballposition[p];
			LevelTime=90;
		}
		
		if(p==1)
		{
			bikeMaterials=Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials;
			bikeMaterials[0]=mat[0];
			bikeMaterials[1]=mat[1];
			trailMaterials=Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials;
			trailMaterials[0]=mat[6];
			Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials=trailMaterials;
			Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials=bikeMaterials;
			Levels[1].SetActive(true);
			leveltext.text="Level 2";
			cratecount=0;
			print ("currentLEVEL"+p);
			Bike.transform.position=Levelballposition[p];
			LevelTime=150;
			star1=60;
			star2=30;
			star3=1;
		}
		
		if(p==2)
		{
			bikeMaterials=Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials;
			bikeMaterials[0]=mat[2];
			bikeMaterials[1]=mat[3];
			trailMaterials=Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials;
			trailMaterials[0]=mat[7];
			Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials=trailMaterials;
			Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials=bikeMaterials;
			Levels[2].SetActive(true);
			leveltext.text="Level 3";
			countteleport=0;
			print ("currentLEVEL"+p);
			Bike.transform.position=Levelballposition[p];
			LevelTime=180;
			star1=90;
			star2=60;
			star3=1;
		}
		
		
		if(p==3)
		{
			bikeMaterials=Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials;
			bikeMaterials[0]=mat[2];
			bikeMaterials[1]=mat[3];
			trailMaterials=Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials;
			trailMaterials[0]=mat[7];
			Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials=trailMaterials;
			Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials=bikeMaterials;
			Levels[3].SetActive(true);
			cratecount=1;
			leveltext.text="Level 4";
			print ("currentLEVEL"+p);
			Bike.transform.position=Levelballposition[p];
			LevelTime=180;
			star1=90;
			star2=60;
			star3=1;
		}
		
		
		if(p==4)
		{
			bikeMaterials=Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials;
			bikeMaterials[0]=mat[2];
			bikeMaterials[1]=mat[3];
			trailMaterials=Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials;
			trailMaterials[0]=mat[7];
			Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials=trailMaterials;
			Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials=bikeMaterials;
			Levels[4].SetActive(true);
			cratecount=2;
			leveltext.text="Level 5";
			print ("currentLEVEL"+p);
			Bike.transform.position=Levelballposition[p];
			LevelTime=240;
			star1=90;
			star2=60;
			star3=1;
		}
		
		if(p==5)
		{
			bikeMaterials=Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials;
			bikeMaterials[0]=mat[0];
			bikeMaterials[1]=mat[1];
			trailMaterials=Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials;
			trailMaterials[0]=mat[6];
			Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials=trailMaterials;
			Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials=bikeMaterials;
			Levels[5].SetActive(true);
			leveltext.text="Level 6";
			cratecount=3;
			print ("currentLEVEL"+p);
			Bike.transform.position=Levelballposition[p];
			LevelTime=300;
		 	star1=120;
			star2=60;
			star3=1;
		}
		
		
		
		if(p==6)
		{
			bikeMaterials=Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials;
			bikeMaterials[0]=mat[4];
			bikeMaterials[1]=mat[5];
			trailMaterials=Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials;
			trailMaterials[0]=mat[8];
			Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials=trailMaterials;
			Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials=bikeMaterials;
			Levels[6].SetActive(true);
			leveltext.text="Level 7";
			cratecount=4;
			print ("currentLEVEL"+p);
			Bike.transform.position=Levelballposition[p];
			LevelTime=360;
			star1=150;
			star2=90;
			star3=1;
		}
		
		if(p==7)
		{
			bikeMaterials=Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials;
			bikeMaterials[0]=mat[4];
			bikeMaterials[1]=mat[5];
			trailMaterials=Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials;
			trailMaterials[0]=mat[8];
			Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials=trailMaterials;
			Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials=bikeMaterials;
			star1=180;
			star2=120;
			star3=1;
			Levels[7].SetActive(true);
			leveltext.text="Level 8";
			countteleport=1;
			print ("currentLEVEL"+p);
			Bike.transform.position=Levelballposition[p];
			LevelTime=420;
		}
		
		if(p==8)
		{
			bikeMaterials=Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials;
			bikeMaterials[0]=mat[4];
			bikeMaterials[1]=mat[5];
			trailMaterials=Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials;
			trailMaterials[0]=mat[8];
			Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials=trailMaterials;
			Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials=bikeMaterials;
			star1=240;
			star2=120;
			star3=1;
			Levels[8].SetActive(true);
			leveltext.text="Level 9";
			countteleport=2;
			print ("currentLEVEL"+p);
			Bike.transform.position=Levelballposition[p];
			LevelTime=480;
		}
		
		if(p==9)
		{
			bikeMaterials=Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials;
			bikeMaterials[0]=mat[4];
			bikeMaterials[1]=mat[5];
			trailMaterials=Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials;
			trailMaterials[0]=mat[8];
			Bike.transform.GetChild(3).GetComponent<TrailRenderer>().sharedMaterials=trailMaterials;
			Bike.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials=bikeMaterials;
			star1=240;
			star2=120;
			star3=1;
			Levels[9].SetActive(true);
			leveltext.text="Level 10";
			countteleport=3;
			print ("currentLEVEL"+p);
			Bike.transform.position=Levelballposition[p];
			LevelTime=540;
		}
		
		
		 //Set current time with level time
        currentTime = LevelTime;
	}
	
	/// <summary>
	/// Also called by ShowGameOver, ShowGameComplete and HammerScript.
	/// </summary>
	public void HideGameButtons()
	{
		foreach (GameObject gameButton in GameButtons)
		{
			gameButton.SetActive(false);
		}
	}
	
	// The scene's Start button: play begins here.
	public void ShowGameButtons()
	{
		foreach (GameObject gameButton in GameButtons)
		{
			gameButton.SetActive(true);
		}
		// Turning this on is what lets Update begin the countdown.
		isGameStarted=true;
	}
	
	/// <summary>
	/// Both branches are skipped while paused, so pausing freezes both the countdown and the
	/// timeout. Example: with 0.02 s left and a 0.03 s frame, currentTime becomes -0.01, the
	/// display shows "0 : 00", and the next frame takes the timeout branch.
	/// </summary>
	void Update()
	{
		// Rotates the skybox by 3 degrees per second of elapsed time.
		RenderSettings.skybox.SetFloat("_Rotation", Time.time * 3.0f);
		// Stores fixed-update time every frame; ShowGameComplete prints it.
		PlayerPrefs.SetFloat("Time",Time.fixedTime);
		
		//While Game is in progress
		if(isGameStarted && currentTime>0 && !PauseMenuScript.isGamePaused)
		{
			//Subtract per frame time
         	currentTime -= Time.deltaTime;
         		 		 
	     	//Update time 
	     	TimeText.text = ToMinuteSeconds(currentTime);
			
		}
		//When game is over and player has not yet completed the game
		else if(isGameStarted && !isGameComplete && currentTime <=0 &&  !PauseMenuScript.isGamePaused)
		{
          //show game over
			ShowGameOver();
		}
    }
	
	/// <summary>
	/// Fail path: it shows the failure banner and sets isGameComplete so the timeout branch can't
	/// also fire. It then chains the ad at 2 s, the wait image at 3 s and ShowGameOver at 4 s, all
	/// on Invoke's scaled time.
	/// </summary>
	public void GameFailForAdsCalling(){
		GameObject.Find("LevelFailed").transform.GetComponent<Text>().enabled=true;
		isGameComplete=true;
		Invoke ("AdsCalling",2f);
		Invoke ("pleasewaitImage",3f);
		Invoke ("ShowGameOver",4f);
	}
	
	/// <summary>
	/// Same chain as the fail path, but it ends in ShowGameComplete. The bike's Rigidbody is made
	/// kinematic so physics no longer moves it while the sequence plays.
	/// </summary>
	public void GameCompleteForAdsCalling(){
		GameObject.Find("LevelEnd").transform.GetComponent<Text>().enabled=true;
		isGameComplete=true;
		Invoke ("AdsCalling",2f);
		Invoke ("pleasewaitImage",3f);
		Invoke ("ShowGameComplete",4f);
		Bike.GetComponent<Rigidbody>().isKinematic=true;
	}
	
	/// <summary>
	/// Shows an interstitial and hides whichever end banner is on. GameObject.Find returns only
	/// active objects, so both banner objects must stay active in the scene.
	/// </summary>
	public void  AdsCalling(){
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		
		if(GameObject.Find("LevelEnd").transform.GetComponent<Text>().enabled)
			GameObject.Find("LevelEnd").transform.GetComponent<Text>().enabled=false;
			
		if(GameObject.Find("LevelFailed").transform.GetComponent<Text>().enabled)
			GameObject.Find("LevelFailed").transform.GetComponent<Text>().enabled=false;
		
	}
	/// <summary>
	/// Turns on the wait image and its first child; both end screens turn them off again.
	/// </summary>
	public void pleasewaitImage(){
		GameObject.Find("please wait").transform.GetComponent<Image>().enabled=true;
		GameObject.Find("please wait").transform.GetChild(0).gameObject.SetActive(true);
	}
	
	
   
   //Shows game fail dialog when game is over
   public void ShowGameOver()
   {   
   
   // Reached at the end of the fail chain and straight from Update on timeout. In the timeout case
   // the wait image was never shown, so hiding it changes nothing.
   FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	GameObject.Find("please wait").transform.GetComponent<Image>().enabled=false;
	GameObject.Find("please wait").transform.GetChild(0).gameObject.SetActive(false);
		isGameComplete=true;
        
		HideGameButtons();
		// Swaps the gameplay audio for the fail sound. Objects named GPSound and LevelFailsound
		// must be active for Find to return them.
		GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
		GameObject.Find("LevelFailsound").GetComponent<AudioSource>().Play();
		GameFailDialog.SetActive(true);
   }
   
	//Shows game complete dialog when game is completed
   public void ShowGameComplete()
   {  
   GameObject.Find("please wait").transform.GetComponent<Image>().enabled=false;
	GameObject.Find("please wait").transform.GetChild(0).gameObject.SetActive(false);
		
		// Unlocked-level count, 1 when unsaved. CurrentLevel below becomes the one-based number of
		// the level just finished and also the saved index of the next one. Example: playing index
		// 2 ("Level 3") saves 3 and passes 3 to SetStars. If totalLevels was 3, it rises to 4 and
		// unlocks the next button; replaying an earlier level leaves it alone.
		int totallevels = PlayerPrefs.GetInt("totalLevels",1);
		//find current level
		int CurrentLevel =PlayerPrefs.GetInt("CurrentLevel",1);
	
		//increment to next level
		CurrentLevel = CurrentLevel + 1;
		//update current level
		PlayerPrefs.SetInt("CurrentLevel",CurrentLevel);
		//update money
		
		cash=cash+playercontroller.coinscore;
		
		
		// The reward shown is the static coin score read from playercontroller.
		RewardText.text = "" + playercontroller.coinscore +"";
		
		//Find Star and saveit in playerprefs
		
		StarClass.SetStars(CurrentLevel,currentTime,star1,star2,star3);
		
		print("here Web are total levels" + totallevels);
		print("here Web are current level" + CurrentLevel);
		// Only finishing the newest unlocked level unlocks another, so totalLevels grows by at
		// most one per win.
		if(CurrentLevel==totallevels)
		{
			totallevels = totallevels + 1;
			PlayerPrefs.SetInt("totalLevels",totallevels);
			
		}
		
		isGameComplete=true;
		
		HideGameButtons();
		
		GameCompleteDialog.SetActive(true);
		
		Bike.GetComponent<Rigidbody>().isKinematic=true;	
		GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
		GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
		 print(PlayerPrefs.GetFloat("Time"));
        
   }
   
    //Converts time to minute :seconds format
	string ToMinuteSeconds(float time)
	{
		// The cast applies to time before the division, so both steps are integer operations. For
		// example, 125.7 becomes 125, giving 2 minutes and 5 seconds, shown as "2 : 05".
		int minutes = (int) time/60;
		int seconds = (int) time%60;

		// Pads single-digit seconds. Minutes are never padded, so 600 s shows "10 : 00".
		if(seconds<10)
		{
			return minutes+" : 0" +seconds;
		}
		else
		{
			return minutes+" : " +seconds;
		}
	}
   
     
   /// <summary>
   /// Freezes the bike, then alternates ad sources by a saved counter. Even counts try the
   /// Advertisement API and fall back to an interstitial when it isn't ready; odd counts call
   /// ShowChartboostAd after 1 s. The counter lives in PlayerPrefs, so the alternation carries over
   /// between sessions, and the pause dialog opens at once.
   /// </summary>
   public void  pausebuttonclicked(){
   
   int adcallno = PlayerPrefs.GetInt("AdCallNo",0);
		
		Bike.GetComponent<Rigidbody>().isKinematic=true;
		if(adcallno%2==0)
		{
			print("Call to unity ad");
			if(Advertisement.IsReady()){
				Advertisement.Show();
			}
			else{
				FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();	
			}
				
		}
		else
		{
			print("Call to chartboost ad");
			Invoke("ShowChartboostAd",1);
			
			
		}
		adcallno=adcallno+1;
		PlayerPrefs.SetInt("AdCallNo",adcallno);
   	pausedialouge.SetActive(true);
   }
   
   /// <summary>
   /// Invoked one second after an odd-numbered pause press.
   /// </summary>
   public void ShowChartboostAd(){
		Chartboost.showInterstitial("Default");
   }
}
