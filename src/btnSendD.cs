/*
 * On click, uploads data to the cloud when signed into Play Game Services.
 */
using Prime31;
using UnityEngine;

public class btnSendD : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	void OnClick () {
		if(PlayGameServices.isSignedIn()){
			DataCR.instance.SendDataToCloud();
		}
	}
}
