using UnityEngine;

/// <summary>
/// The UI page state. Setting Podstrona changes the page: 0 main menu, 1 store, 6 end screen,
/// 7 a run (3 and 5 are plain values, set by btnReset). It also handles the back key, the pause
/// button and the end of the intro cut-scene.
/// </summary>
public class IntManager : MonoBehaviour {

	public Transform ButtonPauza;
	public Transform InTower;
	public Transform Okno;
	public Gui_cr NapisPrincess;

	// The main menu's buttons, shown on page 0.
	public GameObject MenuBtny;
	// The cover shown briefly at the end of the intro.
	public GameObject ZaslonaObj;

	int PodstronaT;
	/// <summary>
	/// Acts only when the page changes, so a second start click cannot start a second run.
	/// </summary>
	public int Podstrona {
		get { return PodstronaT; }
		set {
			int Stara = PodstronaT;
			PodstronaT = value;
			if (Stara == value) {
				return;
			}

			if (Stara == 1 && Store.instance != null) {
				Store.instance.Exit();
			}
			if (MenuBtny != null) {
				MenuBtny.SetActive(value == 0);
			}
			if (value != 7) {
				TurnOFFBinGame();
			}

			if (value == 1) {
				if (Store.instance != null) {
					Store.instance.Play();
				}
			} else if (value == 6) {
				if (End.instance != null) {
					End.instance.Play();
					End.instance.Naliczaj();
				}
				Android.instance.ReklamaNaKoniecG();
			} else if (value == 7) {
				Master.instance.StartSinlePlay();
				TurnOnBinGame();
			}
		}
	}

	/// <summary>
	/// The back key: an open window closes; in a run the pause toggles (pausing only while the
	/// pause button is shown, so not during the revive countdown); the end screen reloads scene 0,
	/// as its own button (btnReset) does; another page goes back to the menu; on the menu the exit
	/// window opens.
	/// </summary>
	public void ExitEscape () {
		if (Master.instance.OknoSkr.OknoTemp != null) {
			Master.instance.OknoSkr.SkasujOkno();
		} else if (Podstrona == 7) {
			if (Master.instance.Pauza) {
				Master.instance.Pauza = false;
			} else if (ButtonPauza.gameObject.activeSelf) {
				Master.instance.Pauza = true;
			}
		} else if (Podstrona == 6) {
			Application.LoadLevel(0);
		} else if (Podstrona != 0) {
			Podstrona = 0;
		} else {
			Master.instance.OknoSkr.OtworzOknoExit();
		}
	}

	public void TurnOFFBinGame () {
		ButtonPauza.gameObject.SetActive(false);
	}

	public void TurnOnBinGame () {
		ButtonPauza.gameObject.SetActive(true);
	}

	/// <summary>
	/// End of the intro: the menu buttons spring in from a small scale.
	/// </summary>
	public void StworzenieBtn () {
		if (MenuBtny == null) {
			return;
		}
		MenuBtny.SetActive(true);
		MenuBtny.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		Go.defaultEaseType = GoEaseType.ElasticOut;
		Go.to(MenuBtny.transform, 0.8f, new GoTweenConfig().scale(new Vector3(1, 1, 1)));
	}

	/// <summary>
	/// Covers the screen; KoniecIntroIPowrot takes the cover away.
	/// </summary>
	public void Zaslona () {
		if (ZaslonaObj != null) {
			ZaslonaObj.SetActive(true);
		}
	}

	public void KoniecIntroIPowrot () {
		if (ZaslonaObj != null) {
			ZaslonaObj.SetActive(false);
		}
		Podstrona = 0;
	}
}
