using UnityEngine;

public class StarClass {

	/// <summary>
	/// Saves 3, 2, 1 or 0 stars for the one-based level by the seconds left against the thresholds,
	/// under the key that the level selection reads.
	/// </summary>
	public static void SetStars(int level, float timeLeft, float star1, float star2, float star3){
		int stars=0;
		if(timeLeft>=star1){
			stars=3;
		}else if(timeLeft>=star2){
			stars=2;
		}else if(timeLeft>=star3){
			stars=1;
		}
		PlayerPrefs.SetInt("level"+level+"stars",stars);
	}
}
