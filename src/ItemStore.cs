/*
 * Builds one store card and handles its purchases. StartSetup clears the shared Store panel and
 * then fills it for this item, based on its kind flags, the player's level and the saved progress
 * in DataCR; Master.CenyWyzszye decides which price list is used. Buy and Equip take coins and
 * update DataCR's counts, levels or equipped flags. They then rebuild the card through
 * ResetPoZakupie, save, and send the data to the cloud only when Play Games reports a signed-in
 * player. All widgets belong to the Store singleton, so whichever card last ran StartSetup decides
 * what the panel shows.
 */
using UnityEngine;
using System;
using Prime31;

public class ItemStore : MonoBehaviour {

    /// <summary>
    /// Index into every per-item collection in DataCR (UgradeItems, SingleUseItems,
    /// UpgradeEquipItem, MultipleItems, EquipItems and the two equipped-flag lists), so it must be
    /// valid for each collection that this card's kind flags reach.
    /// </summary>
    public int id;
    public int WymagLewelExp;
    public int TitleId;
    public int Opis_;
    public int Opis_po_Upgr;
    public int RodzajId;

    /// <summary>
    /// These kind flags can be combined: StartSetup, Buy and Equip each run the handler of every
    /// flag that is set, in this order: single-use, upgrade, upgrade-equip, multiple, equip.
    /// </summary>
    public bool SingleUseItem;
    public bool UgradeItem;
    public bool UpgradeEquipItem;
    public bool MultipleItems;
    public bool EquipItem;
	public bool Bank;
	
    /// <summary>
    /// Flat price used by single-use, multiple and equip items; the Andr fields below replace the
    /// normal ones whenever Master.CenyWyzszye is true.
    /// </summary>
    public int Price;
    /// <summary>
    /// Indexed by the current upgrade level, and a buy is offered only at levels 0 to 4, so indices
    /// 0 to 4 are read.
    /// </summary>
    public int[] PriceUpgrade; 

    public int PriceAndr;
    public int[] PriceUpgradeAndr; 

    /// <summary>
    /// Price most recently written to PriceLabel; the DoKupienia setter compares it with the coin
    /// total.
    /// </summary>
    public int CenaDoWyswietlenia;
    public bool DoKupieniaT;

    public bool LoadImage;
    public string ImageLoad;
    public GameObject Image;

    public bool DoKupienia
    {
        get
        {
            return DoKupieniaT;
        }
        // The stored flag does not enter the button check. With CenaDoWyswietlenia 100 and
        // TotalCoin 150, DostepneBuyBtn is switched on even when false is assigned, as
        // WylaczWszystko does.
        set
        {
            DoKupieniaT = value;
            if (CenaDoWyswietlenia <= DataCR.instance.TotalCoin)
            {
                Store.instance.DostepneBuyBtn.gameObject.SetActive(true);
            }
            else
            {
                Store.instance.DostepneBuyBtn.gameObject.SetActive(false);
            }
        }
    }

    void OnEnable()
    {
        // Instantiates Resources/Prefab/ImageLoad at the card, parents it to the card and resets
        // its local scale to one, so the image follows the card's own scale.
        if (LoadImage)
        {
            GameObject asset = Resources.Load("Prefab/" + ImageLoad, typeof(GameObject)) as GameObject;
            Image = Instantiate(asset, transform.position, Quaternion.identity);
            Image.transform.parent = this.gameObject.transform;
            Image.transform.localScale = Vector3.one;
        }
    }

    void OnDisable()
    {
        // Destroys the spawned image, then asks Unity to unload unreferenced assets and forces a
        // garbage collection, so the loaded prefab can be freed while the card is disabled.
        if (Image != null)
        {
            Destroy(Image);
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// Gives this card to the panel's equip and buy button scripts; do this before those buttons
    /// act on a card.
    /// </summary>
    public void SetButtons()
    {
        Store.instance.BtnEquipSkr.ItemStoreSkr = this;
        Store.instance.BtnbtnBuySkr.ItemStoreSkr = this;
    }

	public void StartSetup(){

        // Clearing comes first, so nothing left over from the previously shown card stays visible.
        WylaczWszystko();
        // Bank cards get no title or description.
        if(!Bank){
            PrzypisanieTytulu();
        }
		// If the player's level is below WymagLewelExp, no kind handler runs and the card shows a
		// lock together with the required level.
		if(WymagLewelExp <= DataCR.instance.LevelExp){
		if(SingleUseItem){
			Start_SingleUseItem();
		}
		if(UgradeItem){
		Start_UgradeItem();
		}
		if(UpgradeEquipItem){
			Start_UpgradeEquipItem();
		}
		if(MultipleItems){
			Start_MultipleItems();
		}
		if(EquipItem){
			Start_EquipItem();
		}
        }else if (WymagLewelExp > DataCR.instance.LevelExp)
        {
            Store.instance.Klodka.gameObject.SetActive(true);
            Store.instance.RodzajLabel.gameObject.GetComponent<FontSetup>().id = RodzajId;
            Store.instance.RodzajLabel.gameObject.SetActive(true);
            // The label reads Teksty[5], a space, then the number, e.g. "… 12" when WymagLewelExp
            // is 12.
            Store.instance.JakiLewelExpWymag.text = ObiektyManager.instance.Teksty[5] + " " + WymagLewelExp.ToString();
        }
	}

	/// <summary>
	/// Hides every shared panel element this class can switch on. Setting DoKupienia to false makes
	/// the setter check the buy-available button again against the previous CenaDoWyswietlenia.
	/// </summary>
	void WylaczWszystko(){
        Store.instance.RodzajLabel.gameObject.SetActive(false);
		Store.instance.Title.gameObject.SetActive(false);
		Store.instance.Opis.gameObject.SetActive(false);
		Store.instance.UpgradeObj.gameObject.SetActive(false);
		Store.instance.BtnBuy.SetActive(false);
        Store.instance.BtnEquip.gameObject.SetActive(false);
		Store.instance.Fistaszki[0].SetActive(false);
		Store.instance.Fistaszki[1].SetActive(false);
        Store.instance.Klodka.SetActive(false);
        Store.instance.IloscLabel.gameObject.SetActive(false);
        DoKupienia = false;
	}

	void PrzypisanieTytulu(){
	    Store.instance.Title.gameObject.GetComponent<FontSetup>().id = TitleId;
        Store.instance.Title.gameObject.SetActive(true);
		FontSetup OpisSkr = Store.instance.Opis.GetComponent<FontSetup>();
		// Upgrade items change to the upgraded description once their level in UgradeItems is
		// above 0.
		if(UgradeItem){
			//sprwedzamy czy pierwszy czy ulepszony
				if(DataCR.instance.UgradeItems[id] == 0){
                    OpisSkr.id = Opis_;
				}else{
                    OpisSkr.id = Opis_po_Upgr;
				}
		}else{
            OpisSkr.id = Opis_;
		}
		Store.instance.Opis.gameObject.SetActive(true);
	} 

	void Start_SingleUseItem(){
        Store.instance.RodzajLabel.gameObject.GetComponent<FontSetup>().id = RodzajId;
        Store.instance.RodzajLabel.gameObject.SetActive(true);
		// Not yet owned: offer it for sale. Owned: hide Buy and show the second marker.
		if(!DataCR.instance.SingleUseItems[id]){
			Store.instance.BtnBuy.SetActive(true);
			if(!Master.instance.CenyWyzszye){
                Store.instance.PriceLabel.text = Price.ToString();
                CenaDoWyswietlenia = Price;
			}else{
                Store.instance.PriceLabel.text = PriceAndr.ToString();
                CenaDoWyswietlenia = PriceAndr;
			}
            DoKupienia = true;
		}else if(DataCR.instance.SingleUseItems[id]){
			Store.instance.BtnBuy.SetActive(false);
			Store.instance.Fistaszki[1].SetActive(true);
            DoKupienia = false;
		}
	}

	void Start_UgradeItem(){
		// Level 0 (never bought): show the category label and sell the first level at
		// PriceUpgrade[0].
		if(DataCR.instance.UgradeItems[id] == 0){
            Store.instance.RodzajLabel.gameObject.GetComponent<FontSetup>().id = RodzajId;
            Store.instance.RodzajLabel.gameObject.SetActive(true);
            Store.instance.BtnBuy.SetActive(true);
			if(!Master.instance.CenyWyzszye){
                CenaDoWyswietlenia = PriceUpgrade[DataCR.instance.UgradeItems[id]];
                Store.instance.PriceLabel.text = CenaDoWyswietlenia.ToString();
			}else{
			    CenaDoWyswietlenia = PriceUpgradeAndr[DataCR.instance.UgradeItems[id]];
                Store.instance.PriceLabel.text = CenaDoWyswietlenia.ToString();
			}
            DoKupienia = true;
		}else if(DataCR.instance.UgradeItems[id] > 0 & DataCR.instance.UgradeItems[id] < 5){
            Store.instance.UpgradeObj.SetActive(true);
			for(int i = 0; i < Store.instance.UpgradePrel.Length; i++){
				if(i <= DataCR.instance.UgradeItems[id] - 1){
				Store.instance.UpgradePrel[i].gameObject.SetActive(true);
				}else{
				Store.instance.UpgradePrel[i].gameObject.SetActive(false);
				}
			}
            Store.instance.BtnBuy.SetActive(true);

			if(!Master.instance.CenyWyzszye){
                CenaDoWyswietlenia = PriceUpgrade[DataCR.instance.UgradeItems[id]];
                Store.instance.PriceLabel.text = CenaDoWyswietlenia.ToString();
			}else{
                CenaDoWyswietlenia = PriceUpgradeAndr[DataCR.instance.UgradeItems[id]];
                Store.instance.PriceLabel.text = CenaDoWyswietlenia.ToString();
			}
            DoKupienia = true;
		}else if(DataCR.instance.UgradeItems[id] >= 5){

            Store.instance.UpgradeObj.SetActive(true);
			for(int i = 0; i < Store.instance.UpgradePrel.Length; i++){
				if(i <= DataCR.instance.UgradeItems[id] - 1){
				Store.instance.UpgradePrel[i].gameObject.SetActive(true);
				}else{
				Store.instance.UpgradePrel[i].gameObject.SetActive(false);
				}
			}

            Store.instance.Fistaszki[1].SetActive(true);
            DoKupienia = false;
		}
	}

	void Start_UpgradeEquipItem(){
		// Same level scheme as Start_UpgradeItem, with the extra condition that the item must be
		// equipped before a further upgrade is sold.
		if(DataCR.instance.UpgradeEquipItem[id] == 0){
            Store.instance.RodzajLabel.gameObject.GetComponent<FontSetup>().id = RodzajId;
            Store.instance.RodzajLabel.gameObject.SetActive(true);
            Store.instance.BtnBuy.SetActive(true);
			if(!Master.instance.CenyWyzszye){
                CenaDoWyswietlenia = PriceUpgrade[DataCR.instance.UpgradeEquipItem[id]];
                Store.instance.PriceLabel.text = CenaDoWyswietlenia.ToString();
			}else{
                CenaDoWyswietlenia = PriceUpgradeAndr[DataCR.instance.UpgradeEquipItem[id]];
                Store.instance.PriceLabel.text = CenaDoWyswietlenia.ToString();
			}
            DoKupienia = true;
		}else if(DataCR.instance.UpgradeEquipItem[id] > 0 & DataCR.instance.UpgradeEquipItem[id] < 5){
            Store.instance.UpgradeObj.SetActive(true);
			for(int i = 0; i < Store.instance.UpgradePrel.Length; i++){
				if(i <= DataCR.instance.UpgradeEquipItem[id] - 1){
				Store.instance.UpgradePrel[i].gameObject.SetActive(true);
				}else{
				Store.instance.UpgradePrel[i].gameObject.SetActive(false);
				}
			}
			// Equipped: offer the next level and show the first marker. Not equipped: show only
			// Equip, so no upgrade can be bought until the player equips it.
			if(DataCR.instance.UpgradeEquipItemBool[id]){
                Store.instance.BtnBuy.SetActive(true);

				if(!Master.instance.CenyWyzszye){
                    CenaDoWyswietlenia = PriceUpgrade[DataCR.instance.UpgradeEquipItem[id]];
				}else{
                    CenaDoWyswietlenia = PriceUpgradeAndr[DataCR.instance.UpgradeEquipItem[id]];
				}
                Store.instance.PriceLabel.text = CenaDoWyswietlenia.ToString();
                DoKupienia = true;
                Store.instance.Fistaszki[0].SetActive(true);
			}else{
                Store.instance.BtnEquip.SetActive(true);
			}
		}else if(DataCR.instance.UpgradeEquipItem[id] >= 5){
            Store.instance.UpgradeObj.SetActive(true);
			for(int i = 0; i < Store.instance.UpgradePrel.Length; i++){
				if(i <= DataCR.instance.UpgradeEquipItem[id] - 1){
				Store.instance.UpgradePrel[i].gameObject.SetActive(true);
				}else{
				Store.instance.UpgradePrel[i].gameObject.SetActive(false);
				}
			}
            DoKupienia = false;
			if(DataCR.instance.UpgradeEquipItemBool[id]){
                Store.instance.Fistaszki[1].SetActive(true);
			}else{
                Store.instance.BtnEquip.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Stackable item: always offered, with the owned count taken from DataCR.MultipleItems shown
	/// next to it.
	/// </summary>
	void Start_MultipleItems(){
        Store.instance.IloscLabel.gameObject.SetActive(true);
        Store.instance.IloscLabel.text = DataCR.instance.MultipleItems[id].ToString();
        Store.instance.BtnBuy.SetActive(true);
		if(!Master.instance.CenyWyzszye){
            Store.instance.PriceLabel.text = Price.ToString();
            CenaDoWyswietlenia = Price;
		}else{
            Store.instance.PriceLabel.text = PriceAndr.ToString();
            CenaDoWyswietlenia = PriceAndr;
		}
        DoKupienia = true;
	}

	void Start_EquipItem(){
        Store.instance.RodzajLabel.gameObject.GetComponent<FontSetup>().id = RodzajId;
        Store.instance.RodzajLabel.gameObject.SetActive(true);
		// Three states: not owned gives Buy at the flat price; owned and equipped gives the second
		// marker; owned but not equipped gives Equip.
		if(!DataCR.instance.EquipItems[id]){
			Store.instance.BtnBuy.SetActive(true);
			if(!Master.instance.CenyWyzszye){
                CenaDoWyswietlenia = Price;
                Store.instance.PriceLabel.text = CenaDoWyswietlenia.ToString();
			}else{
                CenaDoWyswietlenia = PriceAndr;
                Store.instance.PriceLabel.text = CenaDoWyswietlenia.ToString();
			}
            DoKupienia = true;
		}
		if(DataCR.instance.EquipItems[id]){
			if(DataCR.instance.EquipItemsBool[id]){
                Store.instance.Fistaszki[1].SetActive(true);
			}else if(!DataCR.instance.EquipItemsBool[id]){
                Store.instance.BtnEquip.SetActive(true);
			}
		}
	}

    public void Buy()
    {
        // The price is parsed from PriceLabel's text, not from CenaDoWyswietlenia, so that label
        // must hold a plain integer; int.Parse throws on anything else.
        if (DataCR.instance.TotalCoin >= int.Parse(Store.instance.PriceLabel.text))
        {
            // Coins are taken before the ownership data changes, and the product animation and
            // cash sound play before any handler runs.
            PobierzKase(int.Parse(Store.instance.PriceLabel.text));
            AudioManager.instance.Audio1FromString("Cash", 1f, 1f);
            AnimProdukt();
            if (SingleUseItem)
            {
                Buy_SingleUseItem();
            }
            if (UgradeItem)
            {
                Buy_UgradeItem();
            }
            if (UpgradeEquipItem)
            {
                Buy_UpgradeEquipItem();
            }
            if (MultipleItems)
            {
                Buy_MultipleItems();
            }
            if (EquipItem)
            {
                Buy_EquipItem();
            }
        }
        else
        {
            BrakKasy();
        }
    }

	/// <summary>
	/// Moves the upgrade up one level; the rebuild then shows the next level's price, or the maxed
	/// state once the level reaches 5.
	/// </summary>
	void Buy_UgradeItem(){
		DataCR.instance.UgradeItems[id]++;
        DataCR.instance.SaveZmienne();
		ResetPoZakupie();
        if (Prime31.PlayGameServices.isSignedIn())
        {
            DataCR.instance.SendDataToCloud();
        }
	}

	void Buy_SingleUseItem(){
		DataCR.instance.SingleUseItems[id] = true;
        DataCR.instance.SaveZmienne();
		ResetPoZakupie();
        if (Prime31.PlayGameServices.isSignedIn())
        {
            DataCR.instance.SendDataToCloud();
        }
	}

	void Buy_UpgradeEquipItem(){
		DataCR.instance.UpgradeEquipItem[id]++;
		// Clears every equipped flag before setting this one, so at most one upgrade-equip item is
		// equipped after a buy; buying a level also equips it.
		for(int i = 0; i < DataCR.instance.UpgradeEquipItemBool.Count; i++){
			DataCR.instance.UpgradeEquipItemBool[i] = false;
		}
		DataCR.instance.UpgradeEquipItemBool[id] = true;
        ResetPoZakupie();
        DataCR.instance.SaveZmienne();
        if (Prime31.PlayGameServices.isSignedIn())
        {
            DataCR.instance.SendDataToCloud();
        }

	}

	/// <summary>
	/// Adds one to the owned count; the rebuild shows the new count.
	/// </summary>
	void Buy_MultipleItems(){
		DataCR.instance.MultipleItems[id]++;
        DataCR.instance.SaveZmienne();
		ResetPoZakupie();
        if (Prime31.PlayGameServices.isSignedIn())
        {
            DataCR.instance.SendDataToCloud();
        }
	}

	void Buy_EquipItem(){
		DataCR.instance.EquipItems[id] = true;
		// Same single-equip rule as for upgrade-equip items, applied to EquipItemsBool.
		for(int i = 0; i < DataCR.instance.EquipItemsBool.Count; i++){
			DataCR.instance.EquipItemsBool[i] = false;
		}
		DataCR.instance.EquipItemsBool[id] = true;
        ResetPoZakupie();
        DataCR.instance.SaveZmienne();
        if (Prime31.PlayGameServices.isSignedIn())
        {
            DataCR.instance.SendDataToCloud();
        }
	}

	/// <summary>
	/// Sets the card up again after a buy or equip (next price, markers), then refreshes the product list.
	/// </summary>
	void ResetPoZakupie(){
		WylaczWszystko();
		StartSetup();
	    // Every card's availability can depend on the new coin total, so the whole product list is
	    // refreshed and not only this card.
	    PlayerManager.instance.OdswiezDostepneProdukty();
	}

	void AnimProdukt(){
		// Go.defaultEaseType is shared by the whole tween library, so this also changes the ease
		// of later tweens that do not set their own.
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.to( transform, 1f, new GoTweenConfig().scale(new Vector3(0.8f,0.8f,0.8f),false) );
	}

    void AnimFistaszka(int ktory)
    {
        Go.defaultEaseType = GoEaseType.BackIn;
        Go.to(Store.instance.Fistaszki[ktory].transform, 1f, new GoTweenConfig().scale(new Vector3(1.8f, 1.8f, 1.8f), false));
    }

	/// <summary>
	/// No lower bound is checked here; Buy makes sure TotalCoin covers the parsed price before
	/// calling.
	/// </summary>
	void PobierzKase(int Cena){
		DataCR.instance.TotalCoin -= Cena;
	} 

	/// <summary>
	/// No coins are spent; only the equipped flags change, and ResetPoZakupie rebuilds the card.
	/// </summary>
	public void Equip(){
		AnimProdukt();
		if(UpgradeEquipItem){
			Eqip_UpgradeEquipItem();
		}
		if(EquipItem){
			Equip_EquipItem();
		}
	}

	void Eqip_UpgradeEquipItem(){
		for(int i = 0; i < DataCR.instance.UpgradeEquipItemBool.Count; i++){
			DataCR.instance.UpgradeEquipItemBool[i] = false;
		}
        AudioManager.instance.Audio1FromString("pop", 1f, 1f);
        DataCR.instance.UpgradeEquipItemBool[id] = true;
		ResetPoZakupie();
        DataCR.instance.SaveZmienne();
		// The markers are checked after the rebuild, so the animation runs on whichever marker the
		// new equipped state made visible.
		if(Store.instance.Fistaszki[0].activeSelf){
			AnimFistaszka(0);
		}
		if(Store.instance.Fistaszki[1].activeSelf){
			AnimFistaszka(1);
		}
        if (Prime31.PlayGameServices.isSignedIn())
        {
            DataCR.instance.SendDataToCloud();
        }
	}

	void Equip_EquipItem(){
		for(int i = 0; i < DataCR.instance.EquipItemsBool.Count; i++){
			DataCR.instance.EquipItemsBool[i] = false;
		}
        AudioManager.instance.Audio1FromString("pop", 1f, 1f);
        DataCR.instance.EquipItemsBool[id] = true;
		ResetPoZakupie();
        DataCR.instance.SaveZmienne();
		if(Store.instance.Fistaszki[0].activeSelf){
			AnimFistaszka(0);
		}
		if(Store.instance.Fistaszki[1].activeSelf){
			AnimFistaszka(1);
		}
        if (Prime31.PlayGameServices.isSignedIn())
        {
            DataCR.instance.SendDataToCloud();
        }
	}

    void BrakKasy()
    {
        AudioManager.instance.Audio1FromString("Error", 1f, 1f);
            // Any tween still running on the coin label is stopped first, so repeated failed buys
            // do not stack scale tweens. The 0.8 s pulse to 1.5 then ends in NaK, which puts the
            // label back to scale 1.
            Go.killAllTweensWithTarget(PlayerManager.instance.TotalCoinLabel.transform);
            Go.defaultEaseType = GoEaseType.BackIn;
            Go.to(PlayerManager.instance.TotalCoinLabel.transform, 0.8f, new GoTweenConfig().scale(new Vector3(1.5f, 1.5f, 1.5f), false).onComplete(c => { NaK(); }));

           
        // On Android the not-enough-coins window opens only when Master.OknoSkr has no window in
        // OknoTemp, so repeated taps open at most one.
        if (Master.instance.Androidd)
        {
            if (Master.instance.OknoSkr.OknoTemp == null)
            {
                Master.instance.OknoSkr.OknoZaMaloKasy();
            }
        }
    }

    void NaK()
    {
        PlayerManager.instance.TotalCoinLabel.transform.localScale = new Vector3(1f, 1f, 1f);
    }

}
