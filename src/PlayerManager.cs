using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's side of a run: coins, distance, life and sword. It loads the save at start and,
/// after every save and load, refreshes what depends on it. Life drops hurt the player, and life
/// at 0 ends the run.
/// </summary>
public class PlayerManager : MonoBehaviour {

	public static PlayerManager instance;

	public int Distance;
	public int DystPokonany;
	public List<int> TempZdobyteLew = new List<int>();
	public bool Odrodzenie;
	public int KtoryMiecz;
	public UILabel TotalCoinLabel;
	public UILabel LewelExpLabel;
	public Transform FlagaObj;
	public float StartLife = 3;

	int CoinCollectedT;
	/// <summary>
	/// Coins of this run. While the coin doubler is bought every gain counts twice. Lowering the
	/// value (Master sets 0 at run start) is stored as given.
	/// </summary>
	public int CoinCollected {
		get { return CoinCollectedT; }
		set {
			int Przyrost = value - CoinCollectedT;
			if (Przyrost > 0 && DataCR.instance != null && DataCR.instance.CoinDubler) {
				value += Przyrost;
			}
			CoinCollectedT = value;
		}
	}

	float LifeT;
	/// <summary>
	/// A drop that leaves life above 0 plays the hurt effect; a drop to 0 or below ends the life
	/// (Master.KoniecZycia runs it once). Raising it does nothing else.
	/// </summary>
	public float Life {
		get { return LifeT; }
		set {
			bool Spadlo = value < LifeT;
			LifeT = value;
			if (Spadlo) {
				if (LifeT > 0) {
					if (Kulka.instance != null) {
						Kulka.instance.Hurt();
					}
				} else {
					Master.instance.KoniecZycia();
				}
			}
		}
	}

	void Awake () {
		instance = this;
		LifeT = StartLife;
	}

	void OnEnable () {
		Master.StartGry += NowaGra;
	}

	void OnDisable () {
		Master.StartGry -= NowaGra;
	}

	void Start () {
		DataCR.instance.LoadZmienne();
		OdsierzRzeczy();
	}

	/// <summary>
	/// Each run starts with full life.
	/// </summary>
	void NowaGra (bool GameOn) {
		if (GameOn) {
			Life = StartLife;
		}
	}

	/// <summary>
	/// How many of Master's 50-unit steps a level lasts before its boss: 500 for level 0, 700 for
	/// level 1, and 200 more for each level after.
	/// </summary>
	public int JakiDystansSetup (int level) {
		return 500 + 200 * level;
	}

	/// <summary>
	/// Re-reads what depends on the save. It must not save (SaveZmienne calls it). On the end
	/// screen (page 6) End counts the two labels up from the old values itself, so they are left
	/// to it there.
	/// </summary>
	public void OdsierzRzeczy () {
		KtoryMiecz = DataCR.instance.UgradeItems[1];

		bool EkranKonca = Master.instance != null && Master.instance.intManagerSkr != null && Master.instance.intManagerSkr.Podstrona == 6;
		if (!EkranKonca) {
			TotalCoinLabel.text = DataCR.instance.TotalCoin.ToString();
			LewelExpLabel.text = DataCR.instance.LevelExp.ToString();
		}

		if (ObiektyManager.instance != null) {
			ObiektyManager.instance.SprawdzJezyk();
		}
	}

	/// <summary>
	/// For each store page, counts the items that can be bought now (level reached, not maxed,
	/// price within TotalCoin) into DostepneWKat[i]; the counter is hidden at 0.
	/// </summary>
	public void OdswiezDostepneProdukty () {
		if (Store.instance == null) {
			return;
		}
		for (int i = 0; i < Store.instance.StonySkr.Count && i < Store.instance.DostepneWKat.Count; i++) {
			int Ile = 0;
			foreach (ItemStore Item in Store.instance.StonySkr[i].ItemsSkr) {
				int Cena = CenaTeraz(Item);
				if (Cena >= 0 && Cena <= DataCR.instance.TotalCoin) {
					Ile++;
				}
			}
			UILabel Licznik = Store.instance.DostepneWKat[i];
			Licznik.text = Ile.ToString();
			Licznik.gameObject.SetActive(Ile > 0);
		}
	}

	/// <summary>
	/// The coin price of what the item offers to buy now, by the same rules as ItemStore's Start_
	/// steps, or -1 when nothing is for sale (level too low, bought, maxed, or a bank item).
	/// </summary>
	int CenaTeraz (ItemStore Item) {
		if (Item == null || Item.Bank || Item.WymagLewelExp > DataCR.instance.LevelExp) {
			return -1;
		}
		bool Wyzsze = Master.instance.CenyWyzszye;
		int Cena = Wyzsze ? Item.PriceAndr : Item.Price;
		int[] Ceny = Wyzsze ? Item.PriceUpgradeAndr : Item.PriceUpgrade;

		if (Item.SingleUseItem && !DataCR.instance.SingleUseItems[Item.id]) {
			return Cena;
		}
		if (Item.UgradeItem) {
			int Poziom = DataCR.instance.UgradeItems[Item.id];
			if (Poziom < 5 && Poziom < Ceny.Length) {
				return Ceny[Poziom];
			}
		}
		if (Item.UpgradeEquipItem) {
			// Past level 0 a further upgrade is offered only while the item is equipped.
			int Poziom = DataCR.instance.UpgradeEquipItem[Item.id];
			bool Oferta = Poziom == 0 || (Poziom < 5 && DataCR.instance.UpgradeEquipItemBool[Item.id]);
			if (Oferta && Poziom < Ceny.Length) {
				return Ceny[Poziom];
			}
		}
		if (Item.MultipleItems) {
			return Cena;
		}
		if (Item.EquipItem && !DataCR.instance.EquipItems[Item.id]) {
			return Cena;
		}
		return -1;
	}
}
