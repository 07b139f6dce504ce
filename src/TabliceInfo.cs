using UnityEngine;

/// <summary>
/// The banner: StworzTablice stores the two lines and the shake flag, then (re)activates the Pasek
/// object, which reads them in its OnEnable. Pasek calls ZabijTablice when its animation ends.
/// </summary>
public class TabliceInfo : MonoBehaviour {

	public Pasek PasekSkr;

	public string Napis1;
	public string Napis2;
	public bool Shake;

	public void StworzTablice (string Tekst1, string Tekst2) {
		StworzTablice(Tekst1, Tekst2, false);
	}

	public void StworzTablice (string Tekst1, string Tekst2, bool shake) {
		Napis1 = Tekst1;
		Napis2 = Tekst2;
		Shake = shake;

		// A banner still on screen is stopped first, so its tweens cannot end the new one.
		Go.killAllTweensWithTarget(PasekSkr.Napis);
		Go.killAllTweensWithTarget(PasekSkr.Tlo);
		Go.killAllTweensWithTarget(PasekSkr.transform);
		PasekSkr.gameObject.SetActive(false);
		PasekSkr.gameObject.SetActive(true);
	}

	public void ZabijTablice () {
		PasekSkr.gameObject.SetActive(false);
	}
}
