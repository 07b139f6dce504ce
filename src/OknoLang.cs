using UnityEngine;

public class OknoLang : MonoBehaviour {

	public UIToggle[] Btny;

	private void Start () {
		// Only the toggle whose index equals JakiJezyk is on. An out-of-range value leaves all
		// off.
		for (int i = 0; i < Btny.Length; i++) {
			if (DataCR.instance.JakiJezyk == i) {
				Btny[ i ].value = true;
			}
			else {
				Btny[ i ].value = false;
			}
		}
	}

	// When the window closes, the toggle that is on becomes the language and is saved; the save
	// reloads the texts (PlayerManager.OdsierzRzeczy), which raises FontCheck.
	private void OnDestroy () {
		for (int i = 0; i < Btny.Length; i++) {
			if (Btny[ i ].value && DataCR.instance.JakiJezyk != i) {
				DataCR.instance.JakiJezyk = i;
				DataCR.instance.SaveZmienne();
			}
		}
	}
}
