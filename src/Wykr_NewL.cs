/*
 * Turns its own object off at the end of the first frame in which it lies left of the player.
 * Re-enabling restarts the check.
 */
using UnityEngine;
using System.Collections;

public class Wykr_NewL : MonoBehaviour {
	
	public Transform trans;

	void Awake () {
		trans = transform;
	}

	void OnEnable () {
		StartCoroutine(Wykrywaj());
	}
	
	IEnumerator Wykrywaj() {
		
		while(true) {
			
			yield return new WaitForEndOfFrame();
			
			if (trans.position.x < Master.instance.Player.transform.position.x) {
				Wykryto();
			}
		}	
	}
	
	void Wykryto() {
		gameObject.SetActive(false);
	}
}
