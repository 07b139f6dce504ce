using UnityEngine;
using System.IO;

/// <summary>
/// Scene-wide store of the prefabs that scripts spawn into the P and GUI pools, and of the text
/// table for the chosen language (Resources/Teksty_N.txt, one text a line, N = DataCR.JakiJezyk).
/// It also gives the distance from a point to the player, for sound fall-off and aiming.
/// </summary>
public class ObiektyManager : MonoBehaviour {

	public static ObiektyManager instance;

	public Transform PartDSmal;
	public Transform PartiklePExplo;
	public Transform PartiklePExplo2;
	public Transform PartDrewno_;
	public Transform PartStone_;
	public Transform PartOwca_;
	public Transform PartDym;
	public Transform Partikle_puff;
	public Transform PExploLiscie;
	public Transform ExploSpalony;
	public Transform BombaNuke;
	public Transform Plamka;
	public Transform KrewSprite;
	public Transform KrewBigSprite;
	public Transform CzDomek;
	public Transform ChoinkaP;
	public Transform CoinLataO;
	public Transform Bonusss;
	public Transform Bonus_1;
	public Transform Meteor;
	public Transform PociskPref;
	public Transform RycerzDeth;
	public Transform Wykrzyknik;

	public string[] Teksty;

	/// <summary>
	/// Raised each time the texts are (re)loaded, so labels and logos can follow the language.
	/// </summary>
	public delegate void FontCheckE();
	public static event FontCheckE FontCheck;

	// The language the table was loaded for.
	int Jezyk = -1;

	void Awake () {
		instance = this;
		WczytajTeksty(DataCR.instance != null ? DataCR.instance.JakiJezyk : 0);
	}

	/// <summary>
	/// Reloads the texts when DataCR.JakiJezyk no longer matches them (PlayerManager.OdsierzRzeczy
	/// calls this after every save and load, which is where the language is read).
	/// </summary>
	public void SprawdzJezyk () {
		if (DataCR.instance != null && DataCR.instance.JakiJezyk != Jezyk) {
			WczytajTeksty(DataCR.instance.JakiJezyk);
		}
	}

	/// <summary>
	/// A language without its own file falls back to Teksty_0.txt (English).
	/// </summary>
	void WczytajTeksty (int NowyJezyk) {
		string Folder = Path.Combine(System.AppContext.BaseDirectory, "Resources");
		string Plik = Path.Combine(Folder, "Teksty_" + NowyJezyk + ".txt");
		if (!File.Exists(Plik)) {
			Plik = Path.Combine(Folder, "Teksty_0.txt");
		}
		Teksty = File.ReadAllLines(Plik);
		Jezyk = NowyJezyk;

		if (FontCheck != null) {
			FontCheck();
		}
	}

	/// <summary>
	/// Distance in the 2D plane from p to the player. With no player (menu, after death) it is a
	/// large distance, so sounds divided by it stay quiet.
	/// </summary>
	public float OdlegloscOdP (Vector3 p) {
		if (Master.instance == null || Master.instance.Player == null) {
			return 100000f;
		}
		return Vector2.Distance(p, Master.instance.Player.position);
	}
}
