using UnityEngine;

public class CameraShake : MonoBehaviour {

	public float shakeAmount=0.3f;
	private Vector3 originalPos;

	void OnEnable(){
		originalPos=transform.localPosition;
	}

	// Moves the camera by a small random offset around where it stood, every frame while enabled.
	void Update(){
		transform.localPosition=originalPos+Random.insideUnitSphere*shakeAmount;
	}

	void OnDisable(){
		transform.localPosition=originalPos;
	}
}
