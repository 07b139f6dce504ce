/*
 * Deactivates this button when DataCR reports ads removed or Master's Androidd flag is false;
 * Kupione rechecks this and is reachable through the static instance.
 */
using Prime31;
using UnityEngine;


public class btnRemovAdds : MonoBehaviour {

	public static btnRemovAdds instance;

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		if(DataCR.instance != null && DataCR.instance.RemoveAdds == true || Master.instance.Androidd == false){
			Kupione();
		}
	}

	public void Kupione(){
		if(DataCR.instance != null && DataCR.instance.RemoveAdds == true || Master.instance.Androidd == false){
			this.gameObject.SetActive(false);
		}
	}
}
