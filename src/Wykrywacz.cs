/*
 * Trigger point that rides below its owner and fires the owner's action when it reaches Kulka. The
 * owner is the Wrog, Car or Ptak reference, with Ptak winning if several are set.
 */
using UnityEngine;
using System.Collections;

public class Wykrywacz : MonoBehaviour {
	
	public int AkcjaState;
	public Wrog WrogSkr;
	public Car CarSkr;
	public Ptak PtakSkr;
	
	public Transform Matka;
	
	public float Zasieg = 30;
	
	Transform trans;
	public LayerMask MaskaDoWukrycia;
	
	public bool Poczekaj;
	
	public float OffsetD;
	
	void Awake () {
		trans = transform;
	}
	
	void OnEnable () {
		Poczekaj = false;
		trans = transform;
		if (WrogSkr != null) {
			Matka = WrogSkr.trans;
		}
		if (CarSkr != null) {
			Matka = CarSkr.trans;
		}
		if (PtakSkr != null) {
			Matka = PtakSkr.trans;
		}
		OffsetD = Random.Range(-20, 20);
		StartCoroutine(Wykrywaj());
	}
	
	IEnumerator Wykrywaj() {
		
		yield return null;
		
		while(!Poczekaj) {
			yield return new WaitForEndOfFrame();
			
			if (Kulka.instance != null) {
				// The point sits OldVel×1.2 behind the owner and 300 below it. With OldVel 200 it
				// is 240 behind, so faster play fires earlier.
				trans.position = new Vector3(Matka.position.x - Master.instance.OldVel*1.2f, Matka.position.y - 300, trans.position.z);
				
				// OffsetD is an integer from -20 to 19, rolled on each enable.
				if (trans.position.x <= Kulka.instance.trans.position.x+OffsetD) {
					StartCoroutine(Akcja());
				}
			}
			
		}	
	}
	
	/// <summary>
	/// Poczekaj is set synchronously, so Wykrywaj exits at its next check and fires only once per
	/// enable. Poczekaj clears after 25 s, but this does not restart the loop.
	/// </summary>
	IEnumerator Akcja() {
		Poczekaj = true;
		
		if (WrogSkr != null) {
			if (WrogSkr.StateId != AkcjaState) {
				WrogSkr.State(AkcjaState);
			}
		}
		
		if (CarSkr != null) {
			CarSkr.Run();
		}
		
		if (PtakSkr!=null) {
			PtakSkr.Run();
		}
		
		yield return new WaitForSeconds(25);
		
		Poczekaj = false;
	}
}
