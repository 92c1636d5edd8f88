/*
 * Flashes two lens flares in turn: blue blinks twice, then red blinks twice. Each coroutine ends
 * by starting the other, so the chain begun in Start has no stop condition.
 */
using UnityEngine;
using System.Collections;

public class LensFlayerHandlerScript : MonoBehaviour {

	public LensFlare car1BL,car1RL;
	// Use this for initialization
	void Start () {
		
		StartCoroutine(blueLight());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator blueLight(){
		car1BL.enabled=true;
		yield return new WaitForSeconds(0.1f);
		car1BL.enabled=false;
		yield return new WaitForSeconds(0.1f);
		car1BL.enabled=true;
		yield return new WaitForSeconds(0.1f);
		car1BL.enabled=false;
		// Each colour's phase takes 0.1 + 0.1 + 0.1 + 0.2 = 0.5 s.
		yield return new WaitForSeconds(0.2f);
		StartCoroutine(redLight());
	}
	
	IEnumerator redLight(){
		car1RL.enabled=true;
		yield return new WaitForSeconds(0.1f);
		car1RL.enabled=false;
		yield return new WaitForSeconds(0.1f);
		car1RL.enabled=true;
		yield return new WaitForSeconds(0.1f);
		car1RL.enabled=false;
		yield return new WaitForSeconds(0.2f);
		StartCoroutine(blueLight());
	}
}
