using UnityEngine;

/// <summary>
/// The coin doubler's buy button: starts the in-app purchase, and hides itself once the doubler
/// is bought.
/// </summary>
public class btnCoinDubbler : MonoBehaviour {

	public static btnCoinDubbler instance;

	void Awake () {
		instance = this;
	}

	void Start () {
		Kupione();
	}

	public void Kupione () {
		if (DataCR.instance != null && DataCR.instance.CoinDubler) {
			gameObject.SetActive(false);
		}
	}

	void OnClick () {
		Android.instance.BtnInApp(0);
	}
}
