/*
 * On click, opens the reset-data window only while OknoTemp is null.
 */
using Prime31;
using UnityEngine;

public class btnResetD : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnClick () {
		if(Master.instance.OknoSkr.OknoTemp == null){
			Master.instance.OknoSkr.OtworzOknoResetData();
		}
	}
}
