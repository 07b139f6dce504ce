/*
 * On click, subpage 3 switches to 5; otherwise scene 0 reloads.
 */
using UnityEngine;

public class btnReset : MonoBehaviour {


	void OnClick () {
		if(Master.instance.intManagerSkr.Podstrona == 3){
			Master.instance.intManagerSkr.Podstrona = 5;
		}else{
			Application.LoadLevel(0);
		}
	}
}
