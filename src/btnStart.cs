/*
 * On click, calls both Android ad methods, then switches the interface to subpage 7.
 */
using UnityEngine;

public class btnStart : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}

	void OnClick () {
		Android.instance.ReklamaNaStart();
		Android.instance.ReklamaPelnoEkrWGrze();
		Master.instance.intManagerSkr.Podstrona = 7;
	}
}
