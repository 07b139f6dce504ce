/*
 * On each enable, activates one randomly chosen entry of Obiekty and deactivates all others; the
 * integer Random.Range excludes its upper bound, so the index is valid. An empty array changes
 * nothing.
 */
using UnityEngine;

public class Losowanie : MonoBehaviour {

	public GameObject[] Obiekty;

	void OnEnable () {

		if (Obiekty.Length > 0) {

			int RandObiekty = Random.Range (0, Obiekty.Length);

			for (int i = 0; i < Obiekty.Length; i++) {

				if (i == RandObiekty) {

					Obiekty [i].gameObject.SetActive (true);
				} else {

					Obiekty [i].gameObject.SetActive (false);
				}
			}

		}
	}

}
