/*
 * Every 1.2 to 3.6 s, plays a random clip from Resources at a random pitch.
 */
using UnityEngine;
using System.Collections;

public class owcaSound : MonoBehaviour {

	public string[] Klipy;
	int lastIdDzw;
	int wybrany;

	void Start () {
			StartCoroutine(Petla());
			 GetComponent<AudioSource>().loop = false;
	}

	IEnumerator Petla () {
		while(true) {
			yield return new WaitForSeconds(Random.Range(1.2f, 3.6f));
			MyUpdate();
		}}
	

	void MyUpdate () {
			
			if (Klipy.Length == 0) {
				return;
			}
			
			// With two or more clips, re-rolls until the pick differs from the last one; since
			// lastIdDzw starts at 0, the first pick is then never clip 0.
			do {
						wybrany = Random.Range(0, Klipy.Length);
					}	while (Klipy.Length > 1 && wybrany == lastIdDzw);
					
					lastIdDzw = wybrany;

				AudioClip klip = Resources.Load(Klipy[wybrany], typeof(AudioClip)) as AudioClip;

					GetComponent<AudioSource>().clip = klip;

					GetComponent<AudioSource>().pitch = Random.Range(0.89f,1.22f);

					GetComponent<AudioSource>().Play();				
}
}
