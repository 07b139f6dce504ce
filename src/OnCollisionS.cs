/*
 * Plays Dzwiek at a random pitch on hits faster than 150 while visible, at most five times per
 * enable.
 */
using UnityEngine;

public class OnCollisionS : MonoBehaviour {
	
	public AudioClip Dzwiek;
	private int LiczbaDZwi = 5;

	void OnEnable () {
		LiczbaDZwi = 5;
	}

	void OnCollisionEnter2D(Collision2D other) {
		if (gameObject.GetComponent<Renderer>().isVisible && LiczbaDZwi > 0) {
			if (other.relativeVelocity.magnitude > 150) {
				
				AudioManager.instance.Audio2S(Dzwiek, Random.Range(0.89f,1.22f), 1f);
				
				LiczbaDZwi--;
			}
		}
	}
}
