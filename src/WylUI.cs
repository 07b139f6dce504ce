/*
 * Toggles the UI object each time the D key is released.
 */
using UnityEngine;

public class WylUI : MonoBehaviour {
	
	public Transform UI;

	void Start () {
	
	}

	void Update () {
		
		if (Input.GetKeyUp(KeyCode.D) && !UI.gameObject.activeSelf) {
			UI.gameObject.SetActive(true);
		}
		else if (Input.GetKeyUp(KeyCode.D) && UI.gameObject.activeSelf) {
			UI.gameObject.SetActive(false);
		}
	}
}
