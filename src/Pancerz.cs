/*
 * Equips armour pieces, one per slot in PancKont, for an upgrade level of 1 to 5. Start applies
 * the saved level from DataCR.UgradeItems[0], and KtoryPancerz can be called later through the
 * static instance. During a game the PancerzS_ prefabs are used, otherwise the Pancerz_ ones.
 * ToCoMam tracks the pieces now worn so that the next equip can destroy them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pancerz : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened Pancerz.
	/// </summary>
	public static Pancerz instance;

	public List<Transform> PancKont;
	public List<Transform> ToCoMam;

	private void Awake () {
		instance = this;
		ToCoMam = new List<Transform>();
	}

	private void Start () {
		KtoryPancerz( DataCR.instance.UgradeItems[0] );
	}



	public void KtoryPancerz (int Ktory) {

		Transform Pan = null;

		// Level 0 and any value outside 1 to 5 skip Spamuj, so pieces already worn stay on.
		switch (Ktory) {
			case 0:	
				break;

			case 1:
				if (!Master.instance.GameOn) {
					Pan = Resources.Load("Prefab/Pancerz_1", typeof(Transform)) as Transform;
				}
				else {
					Pan = Resources.Load("Prefab/PancerzS_1", typeof(Transform)) as Transform;
				}
				Spamuj(Pan);
				break;

			case 2:
				if (!Master.instance.GameOn) {
					Pan = Resources.Load("Prefab/Pancerz_2", typeof(Transform)) as Transform;
				}
				else {
					Pan = Resources.Load("Prefab/PancerzS_2", typeof(Transform)) as Transform;
				}
				Spamuj(Pan);
				break;			

			case 3:
				if (!Master.instance.GameOn) {
				Pan = Resources.Load("Prefab/Pancerz_3", typeof(Transform)) as Transform;
				}
				else {
					Pan = Resources.Load("Prefab/PancerzS_3", typeof(Transform)) as Transform;
				}
				Spamuj(Pan);
				break;

			case 4:
				if (!Master.instance.GameOn) {
				Pan = Resources.Load("Prefab/Pancerz_4", typeof(Transform)) as Transform;
				}
				else {
					Pan = Resources.Load("Prefab/PancerzS_4", typeof(Transform)) as Transform;
				}
				Spamuj(Pan);
				break;

			case 5:
				if (!Master.instance.GameOn) {
				Pan = Resources.Load("Prefab/Pancerz_5", typeof(Transform)) as Transform;
				}
				else {
					Pan = Resources.Load("Prefab/PancerzS_5", typeof(Transform)) as Transform;
				}
				Spamuj(Pan);
				break;
		}
	
	}

	private void Spamuj (Transform Pancerz) {
		//Odczysczanie co tamto miało

			for (int i = 0; i <  ToCoMam.Count; i++) {
				Destroy( ToCoMam[i].gameObject );
			}
			ToCoMam.Clear();

		//Zalozenei pancerza z włąsciwymi rzeczami

			for ( int i = 0 ; i < PancKont.Count; i++ ) {
				// Each copy starts at its slot's pose, becomes its child and gets local scale 1,
				// so it moves with the slot and takes on the slot's scale.
				Transform Czesc = Instantiate(Pancerz, PancKont[i].transform.position ,PancKont[i].transform.rotation);
				Czesc.parent = PancKont[i].transform;
				Czesc.transform.localScale = new Vector3(1,1,1);
				ToCoMam.Add (Czesc);
			}

	}
}
