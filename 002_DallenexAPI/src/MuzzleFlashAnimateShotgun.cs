/*
 * Plays a short muzzle flash. StartFiring resets a frame counter, then on each frame Update grows
 * the object and gives it a random z spin, and it hides itself after four frames.
 */
using UnityEngine;

public class MuzzleFlashAnimateShotgun : MonoBehaviour {

	public Light flashLight;

	int frameCount = 0;
	bool isFiring = false;
	
	public void StartFiring() {
		frameCount = 0;
		isFiring = true;
	}
	
	private void StopFiring() {
		isFiring = false;
		gameObject.SetActive(false);
	}
	
	
	void Update() {
		if(isFiring) {
			frameCount++;
			// Scale is the frame count times a random factor, so frame 2 gives a size between 1
			// and 3.
			transform.localScale = Vector3.one* frameCount * Random.Range(0.5f,1.5f);
			Vector3 rotTemp = transform.localEulerAngles;
			rotTemp.z = Random.Range(0f,90f);
			transform.localEulerAngles = rotTemp;
			
			if(frameCount > 3) {
				StopFiring();
			}
		}
	}
}
