/*
 * Waits one frame after start, then puts the Rigidbody2D to sleep.
 */
using UnityEngine;
using System.Collections;

public class Aslep : MonoBehaviour {

	IEnumerator Start () {
		yield return null;
		GetComponent<Rigidbody2D>().Sleep();
	}

	void Update () {
	}
}
