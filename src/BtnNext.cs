using UnityEngine;

/// <summary>
/// A store arrow: turns the page it points at (Strona sets StronaSkr when enabled) forward when
/// Dalej is set, back otherwise. Strona dims Sprajt at either end.
/// </summary>
public class BtnNext : MonoBehaviour {

	public Strona StronaSkr;
	public UISprite Sprajt;
	public bool Dalej;

	void OnClick () {
		if (StronaSkr == null) {
			return;
		}
		if (Dalej) {
			StronaSkr.Next();
		} else {
			StronaSkr.Back();
		}
	}
}
