using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What scene 0, the chunks and the prefabs hold for the store, in-app purchases, ads, achievements and the end screen's extras.
/// </summary>
public static partial class Scenes
{
    // Text table ids of the store's texts (src/Resources/Teksty_0.txt).
    const int TxKategoria = 60, TxUlepszenie = 63, TxDoZalozenia = 64, TxDoZalozeniaIUlepszenia = 65, TxJednorazowy = 66, TxNaZapas = 67;

    static void BuildShop()
    {
        Store store = GuiRoot.GetComponentsInChildren<Store>()[0];

        // The board (slides in with BtnL): a category tab per page, one checked at a time, each
        // showing its page (NGUI's UIToggle group and UIToggledObjects), with the count of what
        // can be bought there.
        store.Tablice = Make("Tablice", store.BtnL);
        // The pages (slide in with BtnR): the shared card widgets, the arrows and the pages.
        store.Podstrony = Make("Podstrony", store.BtnR);
        Transform p = store.Podstrony.transform;

        store.Title = Napis("Title", p, 0);
        store.Opis = Napis("Opis", p, 0);
        store.RodzajLabel = Napis("RodzajLabel", p, TxUlepszenie);
        store.BtnBuy = Make("btnBuy", p, typeof(btnBuy));
        store.BtnbtnBuySkr = store.BtnBuy.GetComponent<btnBuy>();
        store.PriceLabel = Label("PriceLabel", store.BtnBuy.transform, "0");
        store.DostepneBuyBtn = Make("DostepneBuyBtn", store.BtnBuy.transform);
        store.BtnEquip = Make("btn_Equip", p, typeof(btn_Equip));
        store.BtnEquipSkr = store.BtnEquip.GetComponent<btn_Equip>();
        store.Klodka = Make("Klodka", p);
        store.JakiLewelExpWymag = Label("JakiLewelExpWymag", store.Klodka.transform, "");
        store.IloscLabel = Label("IloscLabel", p, "0");
        store.UpgradeObj = Make("UpgradeObj", p);
        store.UpgradePrel = new GameObject[5];
        for (int i = 0; i < 5; i++) store.UpgradePrel[i] = Make("UpgradePrel" + i, store.UpgradeObj.transform);
        store.Fistaszki = new[] { Make("Fistaszek0", p), Make("Fistaszek1", p) };
        foreach (GameObject w in new[] { store.Title.gameObject, store.Opis.gameObject, store.RodzajLabel.gameObject, store.BtnBuy, store.BtnEquip,
                                         store.Klodka, store.IloscLabel.gameObject, store.UpgradeObj, store.Fistaszki[0], store.Fistaszki[1] })
            w.SetActive(false);

        store.ButonL = Strzalka("BtnBack", p, false);
        store.ButonR = Strzalka("BtnNext", p, true);

        // Page 0: the upgrades (UgradeItems: 0 armour, 1 sword, 3-11 the power-up spawners).
        Strona ulepszenia = Strona_("Strona0", p, false);
        Ulepszenie(ulepszenia, "Pancerz", 0, 68, 1, new[] { 150, 400, 900, 1800, 3500 }, new[] { 200, 500, 1200, 2400, 4500 });
        Ulepszenie(ulepszenia, "Miecz", 1, 71, 1, new[] { 200, 500, 1000, 2000, 4000 }, new[] { 250, 600, 1300, 2600, 5000 });
        Ulepszenie(ulepszenia, "Magnes", 4, 74, 2, new[] { 300, 600, 1200, 2400, 4800 }, new[] { 400, 800, 1500, 3000, 6000 });
        Ulepszenie(ulepszenia, "Zycie", 3, 77, 3, new[] { 400, 800, 1600, 3200, 6400 }, new[] { 500, 1000, 2000, 4000, 8000 });
        Ulepszenie(ulepszenia, "BombaLod", 5, 80, 4, new[] { 500, 1000, 2000, 4000, 8000 }, new[] { 600, 1200, 2500, 5000, 10000 });
        Ulepszenie(ulepszenia, "Meteory", 6, 100, 5, new[] { 600, 1200, 2400, 4800, 9600 }, new[] { 700, 1400, 2800, 5600, 11000 });
        Ulepszenie(ulepszenia, "Smok2", 7, 103, 6, new[] { 700, 1400, 2800, 5600, 11000 }, new[] { 800, 1600, 3200, 6400, 12500 });
        Ulepszenie(ulepszenia, "BombaZlota", 8, 106, 7, new[] { 800, 1600, 3200, 6400, 12800 }, new[] { 900, 1800, 3600, 7200, 14000 });
        Ulepszenie(ulepszenia, "Smok3", 9, 109, 8, new[] { 900, 1800, 3600, 7200, 14400 }, new[] { 1000, 2000, 4000, 8000, 16000 });
        Ulepszenie(ulepszenia, "Smok5", 10, 112, 9, new[] { 1000, 2000, 4000, 8000, 16000 }, new[] { 1200, 2400, 4800, 9600, 18000 });
        Ulepszenie(ulepszenia, "Smok4", 11, 115, 10, new[] { 1200, 2400, 4800, 9600, 19200 }, new[] { 1400, 2800, 5600, 11200, 21000 });

        // Page 1: things to wear (one worn at a time), to wear and upgrade, for one use, to stock.
        Strona przedmioty = Strona_("Strona1", p, false);
        ItemStore korona = Karta(przedmioty, "Korona", 0, 83, 84, 84, TxDoZalozenia, 1);
        korona.EquipItem = true;
        Cena(korona, 800, 1000);
        ItemStore helm = Karta(przedmioty, "Helm", 1, 85, 86, 86, TxDoZalozenia, 3);
        helm.EquipItem = true;
        Cena(helm, 1500, 2000);
        ItemStore siodlo = Karta(przedmioty, "Siodlo", 0, 87, 88, 89, TxDoZalozeniaIUlepszenia, 2);
        siodlo.UpgradeEquipItem = true;
        siodlo.PriceUpgrade = new[] { 300, 600, 1200, 2400, 4800 };
        siodlo.PriceUpgradeAndr = new[] { 400, 800, 1500, 3000, 6000 };
        ItemStore amulet = Karta(przedmioty, "Amulet", 0, 90, 91, 91, TxJednorazowy, 1);
        amulet.SingleUseItem = true;
        Cena(amulet, 250, 300);
        ItemStore mikstura = Karta(przedmioty, "Mikstura", 0, 92, 93, 93, TxNaZapas, 1);
        mikstura.MultipleItems = true;
        Cena(mikstura, 100, 150);

        // Page 2: the bank. Its cards show their own texts; the buttons of the packs and of
        // remove-ads are wired in the Inspector to Android.BtnInApp(1..4) (`send Android BtnInApp N`).
        Strona bank = Strona_("Strona2", p, true);
        ItemStore podwajacz = Bankowa(bank, "Podwajacz", 94, 95, "");
        Make("btnCoinDubbler", podwajacz.transform, typeof(btnCoinDubbler));
        Bankowa(bank, "PaczkaMala", 96, -1, "6000");
        Bankowa(bank, "PaczkaDuza", 96, -1, "15000");
        Bankowa(bank, "PaczkaMega", 96, -1, "80000");
        ItemStore reklamy = Bankowa(bank, "UsunReklamy", 97, 98, "");
        Make("btnRemovAdds", reklamy.transform, typeof(btnRemovAdds));

        store.StonySkr = new List<Strona> { ulepszenia, przedmioty, bank };
        for (int i = 0; i < store.StonySkr.Count; i++)
        {
            GameObject kat = Make("Kategoria" + i, store.Tablice.transform, typeof(UIToggle), typeof(UILabel), typeof(FontSetup), typeof(UIToggledObjects));
            kat.GetComponent<UIToggle>().group = 1;
            kat.GetComponent<FontSetup>().id = TxKategoria + i;
            kat.GetComponent<UIToggledObjects>().activate.Add(store.StonySkr[i].gameObject);
            store.Kategorie.Add(kat.GetComponent<UIToggle>());
            UILabel dostepne = Label("Dostepne" + i, kat.transform, "0");
            dostepne.gameObject.SetActive(false);
            store.DostepneWKat.Add(dostepne);
        }
    }

    static void RegisterShop()
    {
        // The out-of-money window (Okna.OknoZaMaloKasy); its close button is wired to Okna.SkasujOkno.
        GameObject brakKasy = Resource("Prefab/WindowBrakKasy");
        Part("BrakKasyNapis", brakKasy, typeof(UILabel), typeof(FontSetup)).GetComponent<FontSetup>().id = 99;

        // The armour (Pancerz, on the player): each tail segment gives a mount; levels 1-5 put
        // Pancerz_N on it in the menu, PancerzS_N in a run.
        playerPrefab.AddComponent<Pancerz>();
        foreach (GameObject wagon in playerPrefab.GetComponent<Kulka>().Wagon)
        {
            KulaOgon ogon = wagon.GetComponent<KulaOgon>();
            if (ogon.KontPancerz == null) ogon.KontPancerz = Part("KontPancerz", ogon.Kontener.gameObject).transform;
        }
        for (int i = 1; i <= 5; i++)
        {
            Resource("Prefab/Pancerz_" + i);
            Resource("Prefab/PancerzS_" + i);
        }
    }

    // ---- store helpers ----

    /// <summary>A label whose text comes from the text table.</summary>
    static UILabel Napis(string name, Transform parent, int id)
    {
        UILabel l = Label(name, parent, "");
        l.gameObject.AddComponent<FontSetup>().id = id;
        return l;
    }

    static BtnNext Strzalka(string name, Transform parent, bool dalej)
    {
        BtnNext b = Make(name, parent, typeof(BtnNext), typeof(UISprite)).GetComponent<BtnNext>();
        b.Dalej = dalej;
        b.Sprajt = b.GetComponent<UISprite>();
        return b;
    }

    /// <summary>A page, hidden until its category tab is checked.</summary>
    static Strona Strona_(string name, Transform parent, bool bank)
    {
        Strona s = Make(name, parent, typeof(Strona)).GetComponent<Strona>();
        s.Bank = bank;
        s.gameObject.SetActive(false);
        return s;
    }

    /// <summary>A card, 500 units right of the one before it; Strona shows the current one.</summary>
    static ItemStore Karta(Strona s, string name, int id, int title, int opis, int opisPo, int rodzaj, int level)
    {
        ItemStore item = Make(name, s.transform, typeof(ItemStore)).GetComponent<ItemStore>();
        item.transform.localPosition = new Vector3(s.ItemsSkr.Count * 500, 0, 0);
        item.id = id;
        item.TitleId = title;
        item.Opis_ = opis;
        item.Opis_po_Upgr = opisPo;
        item.RodzajId = rodzaj;
        item.WymagLewelExp = level;
        item.gameObject.SetActive(false);
        s.ItemsSkr.Add(item);
        return item;
    }

    static void Cena(ItemStore item, int price, int priceAndr)
    {
        item.Price = price;
        item.PriceAndr = priceAndr;
    }

    static void Ulepszenie(Strona s, string name, int id, int title, int level, int[] ceny, int[] cenyAndr)
    {
        ItemStore item = Karta(s, name, id, title, title + 1, title + 2, TxUlepszenie, level);
        item.UgradeItem = true;
        item.PriceUpgrade = ceny;
        item.PriceUpgradeAndr = cenyAndr;
    }

    /// <summary>A bank card: its title, description and amount are its own labels.</summary>
    static ItemStore Bankowa(Strona s, string name, int title, int opis, string ile)
    {
        ItemStore item = Karta(s, name, 0, title, opis, opis, 0, 0);
        item.Bank = true;
        Napis(name + "Napis", item.transform, title);
        if (opis >= 0) Napis(name + "Opis", item.transform, opis);
        if (ile != "") Label(name + "Ile", item.transform, ile);
        return item;
    }
}
