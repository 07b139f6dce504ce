using UnityEngine;

/// <summary>
/// Sets this object's UILabel to ObiektyManager.Teksty[id] when enabled and whenever the texts
/// are reloaded (FontCheck). An id outside the table leaves the label as it is.
/// </summary>
public class FontSetup : MonoBehaviour {

	public int id;

	void OnEnable () {
		ObiektyManager.FontCheck += Ustaw;
		Ustaw();
	}

	void OnDisable () {
		ObiektyManager.FontCheck -= Ustaw;
	}

	void Ustaw () {
		if (ObiektyManager.instance == null) {
			return;
		}
		string[] Teksty = ObiektyManager.instance.Teksty;
		if (Teksty != null && id >= 0 && id < Teksty.Length) {
			GetComponent<UILabel>().text = Teksty[id];
		}
	}
}
