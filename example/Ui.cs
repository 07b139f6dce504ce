/*
 * Builds scene 0's interface objects in code and registers the window prefabs the scripts load.
 * BuildUi makes the menu button, the banner, the window, achievement and service objects, the sky
 * colours and the sound managers, then calls BuildEnd and BuildStore. BuildStore makes only the
 * Store object and its sliding buttons. BuildShop later finds that Store under GuiRoot, so BuildUi
 * must run before it. RegisterUiPrefabs is separate: it adds script components and child parts to
 * prefabs loaded by path.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene 0's interface: the menu, banner, windows, store, end screen and the services' managers,
/// and the window prefabs the scripts load.
/// </summary>
public static partial class Scenes
{
    static void BuildUi()
    {
        Transform center = Master.AnchorCenter;

        // The menu's start button.
        Make("btnStart", IntManager.MenuBtny.transform, typeof(btnStart));

        // The banner: TabliceInfo (re)activates Pasek, which shows Napis1/Napis2.
        TabliceInfo tablice = Make("TabliceInfo", GuiRoot, typeof(TabliceInfo)).GetComponent<TabliceInfo>();
        Pasek pasek = Make("Pasek", center, typeof(Pasek)).GetComponent<Pasek>();
        pasek.gameObject.SetActive(false);
        pasek.Napis = Make("Napis", pasek.transform).transform;
        pasek.Tlo = Make("Tlo", pasek.transform).transform;
        pasek.Text1 = Label("Napis1", pasek.Napis, "");
        pasek.Text2 = Label("Napis2", pasek.Napis, "");
        // Tla, Migacz, Kolor1 and Kolor2 each get two entries.
        pasek.Tla = new[] { Make("Tlo0", pasek.Tlo), Make("Tlo1", pasek.Tlo) };
        pasek.Migacz = new[] { Make("Migacz0", pasek.transform).transform, Make("Migacz1", pasek.transform).transform };
        pasek.Kolor1 = new[] { Color.white, Color.white };
        pasek.Kolor2 = new[] { Color.yellow, Color.red };
        tablice.PasekSkr = pasek;
        Master.TabliceSkr = tablice;

        // Windows, achievements, services.
        Master.OknoSkr = Make("Okna", GuiRoot, typeof(Okna)).GetComponent<Okna>();
        // These three objects and UnityAds_Kontroler get a null parent, so they sit at the scene
        // root rather than under GuiRoot. Master.AndroidObj keeps the GameObject, not the Android
        // component.
        Master.AchivSkr = Make("Achiv", null, typeof(Achiv)).GetComponent<Achiv>();
        Master.AndroidObj = Make("Android", null, typeof(Android));
        Make("UnityAds_Kontroler", null, typeof(UnityAds_Kontroler));

        // The sky behind the world camera.
        GradientBackground gb = Kamera2d.gameObject.AddComponent<GradientBackground>();
        // The sky gradients NieboGrad_0 to NieboGrad_14 are set by field name, four colours each,
        // seeded by their index.
        for (int i = 0; i <= 14; i++) Set(gb, "NieboGrad_" + i, Kolory(4, i));
        foreach (string tabela in new[] { "KolorPlan_Ost", "MglaKolor", "KolPagurFill", "KolPagurEdge", "KolChmury", "Plan1_Fill", "Plan1_Edge",
                                          "GorExtr_Fill", "GorExtr_Edge", "KolBuilds", "KolOkien", "KolGlow" })
            Set(gb, tabela, Kolory(15, tabela.Length));
        gb.Zestaw = new List<int> { 0 };

        // Sound.
        AudioManager am = Make("AudioManager", null, typeof(AudioManager), typeof(AudioSource)).GetComponent<AudioManager>();
        // MusicSource is the AudioSource on the manager itself. Prefab is a separate AudioSource
        // prefab.
        am.MusicSource = am.GetComponent<AudioSource>();
        am.Prefab = Prefab("AudioSource", typeof(AudioSource));
        AudioKontener ak = Make("AudioKontener", null, typeof(AudioKontener)).GetComponent<AudioKontener>();
        // Klipy loads clips named with an index suffix; IceChrup becomes IceChrup0 to IceChrup3.
        // SnowImpact takes element 0 of a one-clip array. The fields from StrzałaWbita on hold
        // only names, not clips.
        ak.IceChrup = Klipy("IceChrup", 4);
        ak.SnowHit = Klipy("SnowHit", 3);
        ak.SnowImpact = Klipy("SnowImpact", 1)[0];
        ak.StrzałaWbita = "StrzalaWbita";
        ak.WbicieWCialao = "WbicieWCialo";
        ak.LudekLapie = Nazwy("LudekLapie", 3);
        ak.RykSmoka = Nazwy("RykSmoka", 3);
        ak.PrincesArack = Nazwy("PrincesArack", 3);
        ak.Destruct = Nazwy("Destruct", 2);
        ak.TarczownikAtak = Nazwy("TarczownikAtak", 3);
        ak.AAA = Nazwy("AAA", 3);
        ak.KsPlacz = Nazwy("KsPlacz", 3);
        ak.Criters = Nazwy("Criters", 3);

        // BuildShop gets the Store through GuiRoot.GetComponentsInChildren<Store>()[0]. That
        // lookup needs the Store from BuildStore to exist by then.
        BuildEnd();
        BuildStore();
    }

    // The end screen: counts the run's coins and distance up (labels under NaliczanieObj).
    static void BuildEnd()
    {
        End end = Make("End", GuiRoot, typeof(End)).GetComponent<End>();
        Transform t = end.transform;
        end.OrginRight = Make("EndOrginRight", t).transform;
        end.OrginLeft = Make("EndOrginLeft", t).transform;
        end.Btn_R = Make("EndBtn_R", end.OrginRight).transform;
        end.Btn_L = Make("EndBtn_L", end.OrginLeft).transform;
        // The end screen's buttons sit 400 units right and left of their origin objects.
        end.Btn_R.localPosition = new Vector3(400, 0, 0);
        end.Btn_L.localPosition = new Vector3(-400, 0, 0);
        Make("btnReset", end.Btn_L, typeof(btnReset));
        end.KontPrinc = Make("KontPrinc", t).transform;

        // The counting container has its own AudioSource, and CoinLabel is given a second one.
        end.NaliczanieObj = Make("Naliczanie", t, typeof(AudioSource)).transform;
        Transform n = end.NaliczanieObj;
        end.CoinLabel = Label("CoinLabel", n, "0");
        end.CoinLabel.gameObject.AddComponent<AudioSource>();
        end.DystanceLabel = Label("DystanceLabel", n, "0");
        end.CoinRecLabel = Label("CoinRecLabel", n, "0");
        end.DystRecLabel = Label("DystRecLabel", n, "0");
        end.RecordCoinOpis = Label("RecordCoinOpis", n, "Record");
        end.RecordDystOpis = Label("RecordDystOpis", n, "Record");
        end.PrelTlo = Make("PrelTlo", n, typeof(UISprite)).GetComponent<UISprite>();
        end.Prel = Make("Prel", end.PrelTlo.transform, typeof(UISprite)).GetComponent<UISprite>();
        end.WKolkoObj = Make("WKolko", n).transform;
        end.ZBokuObj = Make("ZBoku", n).transform;
        end.Btn2Duble = Make("Btn2Duble", n).transform;
        // Btn2Duble, KoronaRot and Korona start inactive.
        end.Btn2Duble.gameObject.SetActive(false);
        end.Obracacz = Make("Obracacz", n).transform;
        end.Obracacz2 = Make("Obracacz2", n).transform;
        end.KoronaStart = Make("KoronaStart", n).transform;
        end.KoronaEnd = Make("KoronaEnd", n).transform;
        end.KoronaRot = Make("KoronaRot", n).transform;
        end.KoronaRot.gameObject.SetActive(false);
        end.Korona = Make("Korona", n, typeof(UISprite)).GetComponent<UISprite>();
        end.Korona.gameObject.SetActive(false);
        end.KoronaPart = Make("KoronaPart", n, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
    }

    // The store: its sliding buttons (BuildShop fills in the board and the pages).
    static void BuildStore()
    {
        Store store = Make("Store", GuiRoot, typeof(Store)).GetComponent<Store>();
        store.OrginRight = Make("StoreOrginRight", store.transform).transform;
        store.OrginLeft = Make("StoreOrginLeft", store.transform).transform;
        store.BtnR = Make("StoreBtnR", store.OrginRight).transform;
        store.BtnL = Make("StoreBtnL", store.OrginLeft).transform;
        // These buttons use the same ±400 layout as the end screen. BuildShop parents the pages to
        // BtnR and the category board to BtnL.
        store.BtnR.localPosition = new Vector3(400, 0, 0);
        store.BtnL.localPosition = new Vector3(-400, 0, 0);
    }

    static void RegisterUiPrefabs()
    {
        // Pause and tutorial windows; the pause window's home button reloads scene 0.
        GameObject pauza = Resource("Prefab/PauzaWindow");
        Part("btnResetG", pauza, typeof(btnResetG));
        Resource("Prefab/TutWindow");

        // Revive buttons: a heart that beats and a countdown bar.
        foreach (string path in new[] { "Prefab/ReviveBtn", "Prefab/ReviveBtnForAds" })
        {
            GameObject btn = Resource(path, typeof(ReviveBtn));
            ReviveBtn rb = btn.GetComponent<ReviveBtn>();
            // Both revive prefabs get ReviveBtn. UnityAds is true only for the path ending in
            // "ForAds", that is "Prefab/ReviveBtnForAds".
            rb.UnityAds = path.EndsWith("ForAds");
            rb.Serce = Part("Serce", btn).transform;
            rb.prel = Part("Prel", btn, typeof(UISprite)).GetComponent<UISprite>();
        }

        // Windows opened by Okna.
        foreach (string path in new[] { "Prefab/WindowExit", "Prefab/WindowResetD", "Prefab/WindBrakKasy__", "Prefab/WindowBrakKasy", "Prefab/WindowBuyFullVersion" })
            Resource(path);
        GameObject cloud = Resource("Prefab/WindowCloudAnd", typeof(OpisCloud));
        OpisCloud opis = cloud.GetComponent<OpisCloud>();
        opis.OpisLabelL = Part("OpisLabel", cloud, typeof(UILabel)).GetComponent<UILabel>();
        opis.OpisCloudL = Part("OpisCloud", cloud, typeof(UILabel)).GetComponent<UILabel>();
        opis.OpisLocalL = Part("OpisLocal", cloud, typeof(UILabel)).GetComponent<UILabel>();
        GameObject lang = Resource("Prefab/LangWindow", typeof(OknoLang));
        // The language toggles use group 2 and the store's category tabs use group 1. The two
        // radio groups therefore never uncheck each other.
        UIToggle[] jezyki = new UIToggle[7];
        // The seven languages are one radio group: one is on at a time.
        for (int i = 0; i < jezyki.Length; i++)
        {
            jezyki[i] = Part("Jezyk" + i, lang, typeof(UIToggle)).GetComponent<UIToggle>();
            jezyki[i].group = 2;
        }
        // Btny is in index order, so Btny[i] is the child named Jezyk plus i.
        lang.GetComponent<OknoLang>().Btny = jezyki;
    }

    // ---- art placeholders ----

    /// <summary>n distinct colours (a sky's vertex colours or one colour per sky id).</summary>
    static Color[] Kolory(int n, int seed)
    {
        Color[] c = new Color[n];
        // Each component wraps into 0 to 1 with % 1f, and alpha is always 1. Seed 7 and i = 0 give
        // (0.49, 0, 0.65). With i = 2 the colour becomes (0.71, 0.46, 0.65): red grows by 0.11 and
        // green by 0.23 per index.
        for (int i = 0; i < n; i++) c[i] = new Color((seed * 0.07f + i * 0.11f) % 1f, (i * 0.23f) % 1f, 1f - (seed * 0.05f) % 1f, 1f);
        return c;
    }

    static AudioClip[] Klipy(string name, int n)
    {
        AudioClip[] a = new AudioClip[n];
        // Clip names are the base name plus the index from 0 to n - 1. A count of 0 returns an
        // empty array.
        for (int i = 0; i < n; i++) a[i] = Clip(name + i);
        return a;
    }

    static string[] Nazwy(string name, int n)
    {
        string[] s = new string[n];
        // Nazwy("Destruct", 2) returns "Destruct0" and "Destruct1", the same naming Klipy uses for
        // clips.
        for (int i = 0; i < n; i++) s[i] = name + i;
        return s;
    }
}
