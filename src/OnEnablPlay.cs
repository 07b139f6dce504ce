/*
 * Replays Anim from the start each time the object is enabled, then deactivates it after Czas
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class OnEnablPlay : MonoBehaviour {

	public Animation Anim;
	public float Czas = 0.5f;

	void OnEnable () {
		Anim.Rewind();
		Anim.Play();
		StartCoroutine(Wyl());
	}

	IEnumerator Wyl () {
		yield return new WaitForSeconds(Czas);
		gameObject.SetActive(false);
	}
}
