/*
 * Holds sound names and clips in one place for other scripts to read. Awake sets the static
 * instance and fills Udezenia with four clips loaded from Resources. The string fields are only
 * names here, and nothing in this class loads or plays them.
 */
using UnityEngine;

public class AudioKontener : MonoBehaviour {

	/// <summary>
	/// Stays null until Awake runs, and the last instance to wake replaces any earlier one.
	/// </summary>
	public static AudioKontener instance;

	public string Coin = "Coin";
	public string CoinBlum = "CoinBlum";
	public string CoinColect = "CoinColect";
	public AudioClip[] Coins;
	public AudioClip[] IceChrup;
	public AudioClip[] SnowHit;

	public string ExploKaroca = "ExploKaroca";

	public string Metal_Pac = "Metal_Pac";

	public string PotworGinie;

	public AudioClip SnowImpact;

	public AudioClip Killed;

	public string[] LudekLapie;

	public string RzutWhip;

	public string StrzałaWbita;

	public string WbicieWCialao;

	public string[] RykSmoka;

	public string[] PrincesArack;

	public string[] Destruct;

	public string[] TarczownikAtak;

	public string[] AAA;

	public string[] Hua;

	public string[] Chrup;

	public string[] ChargeA;

	public string[] KsPlacz;
	public string[] Criters;

	public string[] Deth;

	public AudioClip[] Udezenia;

	void Awake () {
		instance = this;


		// Replaces any Udezenia set in the inspector; a path that does not resolve leaves a null
		// entry.
		Udezenia = new AudioClip[4];
		Udezenia[0] = Resources.Load("Audio/U1", typeof(AudioClip)) as AudioClip;
		Udezenia[1] = Resources.Load("Audio/U2", typeof(AudioClip)) as AudioClip;
		Udezenia[2] = Resources.Load("Audio/U3", typeof(AudioClip)) as AudioClip;
		Udezenia[3] = Resources.Load("Audio/U4", typeof(AudioClip)) as AudioClip;
	}

}
