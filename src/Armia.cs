/*
 * Keeps one pooled soldier per slot in Konterey, tracked in WrogSkr at the same index, where null
 * means the slot is empty. OnSpawned clears old soldiers and fills the slots, and an endless
 * coroutine refills empty slots every 4 to 5.3 seconds while the crew budget lasts. Each soldier
 * gets a back reference and its index, and Zabity frees its slot and schedules a replacement.
 * Okrzyk, Atak and Zabita send commands to every occupied slot.
 */
using UnityEngine;
using System;
using System.Collections;
using PathologicalGames;

public class Armia : MonoBehaviour {

	public Transform[] Konterey;
	/// <summary>
	/// Sized to Konterey in Awake, so Konterey must be assigned before Awake runs.
	/// </summary>
	public Wrog[] WrogSkr;
	public Transform Srodek;
	public string NazwaZolnierza = "Prefab/Lucznik";
	private Transform LucznikTemp;
	public int IloscZalogi = 10;
	/// <summary>
	/// Remaining crew for this spawn, taken from IloscZalogi and lowered by one per soldier; for
	/// example 10 crew and 4 slots allow 4 initial soldiers and 6 replacements.
	/// </summary>
	public int iloscZalogiTemp;
	public float NabujForceX = (-100f);
	public bool Ludka  = false ;

	void Awake () {
		WrogSkr = new Wrog[Konterey.Length];
	}

	void OnSpawned () {
		LucznikTemp = Resources.Load(NazwaZolnierza, typeof(Transform)) as Transform;
		iloscZalogiTemp = IloscZalogi;
		// Clearing must come before filling, because WlaczLudkaWSiodle skips any slot that is not
		// null.
		UsuwajZolnierzy();
		for(int i = 0; i < Konterey.Length; i++) {
			WlaczLudkaWSiodle(i);
		}
		StartCoroutine(CoJakisCzas());
	}

	public void UsuwajZolnierzy() {
		for(int i = 0; i < Konterey.Length; i++) {
			if (WrogSkr[i] != null) {
				WrogSkr[i].Usun();
				GdyUsuniete(i);
				WrogSkr[i] = null;
			}
		}
	}

	void OnDisable() {
	}

	IEnumerator CoJakisCzas () {
		while(true) {
			yield return new WaitForSeconds(UnityEngine.Random.Range(4f, 5.3f));
			int ileZajetych = 0;
			for(int i = 0; i < Konterey.Length;i++) {
				if (WrogSkr[i] == null) {
					WlaczLudkaWSiodle(i);
				}
				else {
					ileZajetych++;
				}
			}
		}
	}

	void WlaczLudkaWSiodle(int x) {
		// Spawns only while crew remains and the slot is empty, so duplicate refill requests for
		// one slot do nothing.
		if (iloscZalogiTemp > 0) {
		if (WrogSkr[x] == null) {
		    iloscZalogiTemp--;
			Transform Lucznik = PoolManager.Pools["P"].Spawn(LucznikTemp, Srodek.position, Konterey[x].rotation);
			// Parenting to the slot makes the local-space rise in AnimLudkaWejscie move relative
			// to that slot.
			Lucznik.transform.parent = Konterey[x];
			StartCoroutine(AnimLudkaWejscie(x, Lucznik.transform));
			WrogSkr[x] = Lucznik.GetComponent<Wrog>();
			WrogSkr[x].ArmiaSkr = this;
			WrogSkr[x].IdArm = x;
			// The soldier is a trigger with a kinematic body and its WykrSkr object off while it
			// sits in the slot.
			Lucznik.GetComponent<Collider2D>().isTrigger = true;
			Lucznik.GetComponent<Rigidbody2D>().isKinematic = true;
			WrogSkr[x].WykrSkr.gameObject.SetActive(false);
		}
		}
	}

	IEnumerator AnimLudkaWejscie (int x, Transform Obiekt) {
		int Kroki = 50;
		int Wysokosc = 50;
		float Przyspieszenie = 0;
		Obiekt.transform.position = Srodek.position;
		AudioManager.instance.Audio1FromString("WhipFast", UnityEngine.Random.Range(0.9f, 1.22f), 1f);
		while(Kroki > 0) {
			if (Obiekt.gameObject.activeSelf) {
				// Lerp clamps t at 1, and t grows by 5 per step; at a deltaTime of 0.02, step 10
				// gives t = 51 × 0.02 = 1.02, so the soldier snaps to the target.
				Obiekt.localPosition = Vector3.Lerp(Obiekt.localPosition, new Vector3(0, Wysokosc, 0), (1+Przyspieszenie) * Time.deltaTime);
			} else {
				break;
			}
			yield return new WaitForFixedUpdate();
			if (Wysokosc > 0) {
				// The target height goes 50, 47, … 2, -1, and is then held at 0.
				Wysokosc -= 3;
			} else {
				Wysokosc = 0;
			}
			Kroki--;
			Przyspieszenie += 5f;
		}
	}
	public void Okrzyk () {
		StartCoroutine(OkrzykE());
	}
	IEnumerator OkrzykE () {
		for(int x = 0; x < Konterey.Length; x++) {
		if (WrogSkr[x] != null) {
			if (WrogSkr[x].gameObject.activeSelf) {
		        if (!WrogSkr[x].Zamrozony) {
					WrogSkr[x].Okrzyk();
				}
		    	// The wait runs after every active soldier, frozen ones included.
		    	yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 1.2f));
			}
		}
		}
	}

    public void Atak()
    {
		StartCoroutine(AtakF());
    }
	IEnumerator AtakF () {
		for(int x = 0; x < Konterey.Length; x++) {
		if (WrogSkr[x] != null) {
			if (WrogSkr[x].gameObject.activeSelf) {
		    	// At 0.1 s per active soldier, four soldiers finish their attack in 0.4 s.
		    	WrogSkr[x].NabujForceX = NabujForceX;
				WrogSkr[x].Anim.Play("Atack_GdyStoi",0);
		    	yield return new WaitForSeconds(0.1f);
			}
		}
		}
	}

	public void GdyUsuniete(int x) {
		// Reparenting happens only when PoolP exists; the slot is cleared in either case.
		if (Master.instance.PoolP != null) {
		WrogSkr[x].ArmiaSkr = null;
		WrogSkr[x].trans.parent = Master.instance.PoolP.transform;
		}
		WrogSkr[x] = null;
	}

	public void Zabity(int id) {
		if (WrogSkr[id] != null) {
			GdyUsuniete(id);
		}
		// A coroutine cannot start on an inactive object, so no replacement is scheduled then.
		if (gameObject.activeInHierarchy) {
		StartCoroutine(StworzNowego(id));
		}
	}
	IEnumerator StworzNowego(int x) {
		yield return new WaitForSeconds(UnityEngine.Random.Range(2.1f, 4.5f));
		// If the refill loop already filled the slot, or no crew is left, this does nothing.
		WlaczLudkaWSiodle(x);
	}

	public void Zabita () {
		for(int x = 0; x < Konterey.Length; x++) {
			if (WrogSkr[x] != null) {
				WrogSkr[x].Zabij();
			}
		}
	}
	void Update () {
		// Resets each soldier's world rotation every frame so the slot's rotation does not tilt
		// it.
		if (Ludka) {
			  for(int x = 0; x < Konterey.Length; x++) {
			  	if (WrogSkr[x] != null) {
				  WrogSkr[x].trans.eulerAngles = new Vector3(0,0,0);
			    }
			  }
		}
	}
}
