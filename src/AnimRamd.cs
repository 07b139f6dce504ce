/*
 * Plays the Anim clip after a random delay of 0.01 to 1.23 s, so copies run out of step.
 */
using UnityEngine;
using System.Collections;

public class AnimRamd : MonoBehaviour {

	public Animation Anim;

	IEnumerator Start () 
	{
		yield return new WaitForSeconds(Random.Range(0.01f, 1.23f));

		Anim.Rewind();
		Anim.Play ();
	}
}
