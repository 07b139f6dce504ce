/*
 * When a layer-11 collider enters, finds the KulaOgon two parents up and, if its Zajete is set,
 * passes this object to WyalKsiezunia.
 */
using UnityEngine;

public class Lina : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D other) {


		if (other.gameObject.layer == 11) {
		
			KulaOgon KulaOgonS = other.gameObject.transform.parent.parent.GetComponent<KulaOgon> ();

			if (KulaOgonS != null && KulaOgonS.Zajete) {
				
				KulaOgonS.WyalKsiezunia (gameObject);
			
			}

		}
	}

}
