/*
 * Plays a random clip from Klipy on the attached AudioSource, with pitch randomized between 0.89
 * and 1.11.
 */
using UnityEngine;


public class SoundAnim : MonoBehaviour {

	public AudioClip[] Klipy;

	private void PlaySound(){
		GetComponent<AudioSource> ().clip = Klipy[Random.Range(0, Klipy.Length)];
		GetComponent<AudioSource> ().pitch = Random.Range(0.89f, 1.11f);
		GetComponent<AudioSource> ().Play();
	}
}
