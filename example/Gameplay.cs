using PathologicalGames;
using UnityEngine;

/// <summary>
/// What scene 0, the chunks and the prefabs hold for coins, combos, power-ups, destruction, slow motion and the camera.
/// </summary>
public static partial class Scenes
{
    // Layers the gameplay scripts test: TrigerDragon breaks layer 23 by tag; blasts on layer 22 ("Na")
    // break and kill; layer 24, the physics layer ("FIZYKA"), holds the pieces the dragon knocks loose,
    // which hit enemies, and the ice blast, whose tag F freezes (Ptak, Wrog, Kamien, OnTrigRozw, Rozw).
    const int LayerRozwalki = 23;
    const int LayerWybuchu = 22;
    const int LayerFizyki = 24;
    // The cottage's and the static pick-ups' centre height above the ground's top (y 0), where
    // the player skims.
    const float Wysokosc = 20f;

    // ObiektyManager's prefabs that this part's scripts spawn and read (made once per start).
    static GameObject bonusPrefab;
    static GameObject coinLataPrefab;
    static GameObject czDomekPrefab;
    static GameObject choinkaPrefab;
    static GameObject powerUpPrefab;
    static GameObject meteorPrefab;
    static GameObject bombaNukePrefab;
    // The transformations copy the finished player prefab, so they are made at the first build of scene 0.
    static bool przemianyGotowe;

    static void BuildGameplay()
    {
        if (!przemianyGotowe) RegisterTransformations();
        Transform center = Master.AnchorCenter;

        // The kill-combo banner (PokazKombo shows it at scale 40 and tweens it to 50, then hides
        // it); the destruction and rampage banners replay their animation on each show and hide
        // themselves after it.
        Master.ObjKomboKill = Make("ObjKomboKill", center).transform;
        Master.ObjKomboKill.localScale = new Vector3(40, 40, 40);
        Master.ObjKomboKill.gameObject.SetActive(false);
        Master.BonusDestrNapis = Banner("BonusDestrNapis", center, "BonusDestr");
        Master.BonusRevanNapis = Banner("BonusRevanNapis", center, "BonusRevan");

        // ObiektyManager (made in World.cs) wakes after this builder: its prefab fields are set now.
        ObiektyManager om = null;
        foreach (ObiektyManager o in EngineLoop.Live<ObiektyManager>()) om = o;
        om.Bonus_1 = bonusPrefab.transform;
        om.CoinLataO = coinLataPrefab.transform;
        om.CzDomek = czDomekPrefab.transform;
        om.ChoinkaP = choinkaPrefab.transform;
        om.Bonusss = powerUpPrefab.transform;
        om.Meteor = meteorPrefab.transform;
        om.BombaNuke = bombaNukePrefab.transform;
    }

    static void RegisterGameplay()
    {
        przemianyGotowe = false;

        // The player's hit particles (PowerUp's extra life tints and emits them).
        WithPartHit(playerPrefab);

        // ---- coins ----

        // The "+N" pop-up in pool GUI: its animation's event Koniec hands the coins on to CoinMotio,
        // which flies from Konterer to the player and pays them.
        bonusPrefab = Prefab("Bonus_1", typeof(Bonus__), typeof(Animation));
        bonusPrefab.layer = 5;
        Bonus__ bonus = bonusPrefab.GetComponent<Bonus__>();
        bonus.Anim = bonusPrefab.GetComponent<Animation>();
        bonus.Anim.clip = "BonusPlus";
        bonus.Text = Part("BonusText", bonusPrefab, typeof(UILabel)).GetComponent<UILabel>();
        bonus.Konterer = Part("Konterer", bonusPrefab).transform;
        bonus.CoinMotio = Prefab("CoinMotio", typeof(CoinMotio)).transform;
        bonus.CoinMotio.gameObject.layer = 5;
        EngineLoop.RegisterClip("BonusPlus", 1f, new AnimationEvent(0.8f, "Koniec"));

        // A collected coin flying to the player (pool P): a coin or a speed star.
        coinLataPrefab = Prefab("CoinLataO", typeof(coinLata));
        coinLataPrefab.GetComponent<coinLata>().Sprajty = new[] { Part("Moneta", coinLataPrefab), Part("Gwiazdka", coinLataPrefab) };

        // The perfect-jump caption (CoinKont spawns it in pool GUI and scales it).
        Resource("Prefab/JumpBonus").layer = 5;

        // Coin packs and gold: a bag of coins thrown up that homes in on the player (CoinPhysics
        // despawns its own transform from pool P, so it sits on the pooled root).
        for (int i = 0; i < 4; i++) CoinBag("Prefab/Cpack" + i, 3 + 2 * i);
        CoinBag("Prefab/Zloto", 1);

        // ---- destruction ----

        // House debris: one of its sprites shows, it flies, then despawns into sawdust.
        czDomekPrefab = Prefab("CzDomek", typeof(Rigidbody2D), typeof(CzesciD), typeof(CircleCollider2D));
        czDomekPrefab.GetComponent<Rigidbody2D>().gravityScale = Gravity;
        Thrown(czDomekPrefab, 10f);
        czDomekPrefab.GetComponent<CzesciD>().Sprity = new[]
        {
            Part("Deska0", czDomekPrefab, typeof(tk2dSprite)).GetComponent<tk2dSprite>(),
            Part("Deska1", czDomekPrefab, typeof(tk2dSprite)).GetComponent<tk2dSprite>(),
            Part("Dach", czDomekPrefab, typeof(tk2dSprite)).GetComponent<tk2dSprite>()
        };

        // A tree knocked flying.
        choinkaPrefab = Prefab("ChoinkaP", typeof(Rigidbody2D), typeof(Zabij), typeof(CircleCollider2D));
        choinkaPrefab.GetComponent<Rigidbody2D>().gravityScale = Gravity;
        Thrown(choinkaPrefab, 12f);
        ZabijPo(choinkaPrefab, 1.5f, 2.5f);

        // A rock's flying piece (Kamien loads Prefab/ + NazwaKamienia); a blast breaks it again.
        GameObject kamien = Resource("Prefab/KamienFiz", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Rozw), typeof(Zabij));
        kamien.GetComponent<Rigidbody2D>().gravityScale = Gravity;
        Thrown(kamien, 8f);
        kamien.GetComponent<Rozw>().Dzwiek = "derbis2";
        kamien.GetComponent<Rozw>().Kolor = Color.grey;
        ZabijPo(kamien, 2f, 3f);

        // A breakable's plank (OnTrigRozw loads Prefab/ + each Odlamki name); a blast splinters it.
        GameObject deska = Resource("Prefab/Deska", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(rozw24), typeof(Zabij));
        deska.GetComponent<Rigidbody2D>().gravityScale = Gravity;
        deska.layer = LayerFizyki;
        deska.GetComponent<BoxCollider2D>().isTrigger = true;
        deska.GetComponent<BoxCollider2D>().size = new Vector2(16, 4);
        deska.GetComponent<rozw24>().CzyDrewno = true;
        ZabijPo(deska, 2f, 3f);

        // Blasts: Bobma grows them to BSkala over BTime. Layer 22 breaks and kills (tag G: gold,
        // which also drops coin packs through TrigerGold; N: plain), layer 24 tag F freezes.
        bombaNukePrefab = Blast("BombaNuke", LayerWybuchu, "N");
        EngineLoop.RegisterResource("Prefab/Bomba", Blast("Bomba", LayerWybuchu, "N"));
        EngineLoop.RegisterResource("Prefab/BombaFroz", Blast("BombaFroz", LayerFizyki, "F"));
        GameObject gold = Blast("BombaGold", LayerWybuchu, "G");
        gold.AddComponent<TrigerGold>();
        EngineLoop.RegisterResource("Prefab/BombaGold", gold);

        // A meteor of the meteor shower: falls from above the view and blasts what it meets.
        meteorPrefab = Prefab("Meteor", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Zabij));
        meteorPrefab.layer = LayerWybuchu;
        meteorPrefab.tag = "N";
        meteorPrefab.GetComponent<Rigidbody2D>().gravityScale = 50f;
        meteorPrefab.GetComponent<CircleCollider2D>().isTrigger = true;
        meteorPrefab.GetComponent<CircleCollider2D>().radius = 15f;
        ZabijPo(meteorPrefab, 2f, 3f);

        // ---- power-ups ----

        // The pick-up (Master's spawners load Prefab/PowerUp; PowerUpSpamSt spawns ObiektyManager's
        // Bonusss): one package per kind 0..8, shown by Rodzaj, with its particle colour.
        powerUpPrefab = Resource("Prefab/PowerUp", typeof(PowerUp), typeof(Rigidbody2D), typeof(CircleCollider2D));
        powerUpPrefab.GetComponent<Rigidbody2D>().gravityScale = 0f;
        powerUpPrefab.GetComponent<CircleCollider2D>().isTrigger = true;
        powerUpPrefab.GetComponent<CircleCollider2D>().radius = 20f;
        PowerUp pu = powerUpPrefab.GetComponent<PowerUp>();
        pu.SpeedY = 40f;
        pu.GroundLayer = 1 << GroundLayer;
        pu.Partikle = Part("Partikle", powerUpPrefab, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        pu.Paczki = new GameObject[9];
        pu.Kolory = new Color[9];
        for (int i = 0; i < 9; i++)
        {
            pu.Paczki[i] = Part("Paczka" + i, powerUpPrefab);
            pu.Kolory[i] = Color.Lerp(Color.yellow, Color.blue, i / 8f);
        }

        // The banners' animations (OnEnablPlay hides each after its Czas).
        EngineLoop.RegisterClip("BonusDestr", 1.5f);
        EngineLoop.RegisterClip("BonusRevan", 1.5f);
    }

    /// <summary>
    /// The transformations (Prefab/Kulka_2.._5): copies of the player prefab as every part of the
    /// start has made it, each of its kind, that OdliczSmok turns back into Master.SinglePlayer.
    /// </summary>
    static void RegisterTransformations()
    {
        przemianyGotowe = true;
        PlayerVariant("Kulka_2", 2);
        PlayerVariant("Kulka_3", 3).GetComponent<Kulka>().OnStartRozwalacz = true;
        GameObject k4 = PlayerVariant("Kulka_4", 4);
        Strzelado ogien = Part("Strzelado", k4, typeof(Strzelado)).GetComponent<Strzelado>();
        ogien.PartFire1 = Part("PartFire1", ogien.gameObject, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        k4.GetComponent<Kulka>().StrzeladSkr = ogien;
        GameObject k5 = PlayerVariant("Kulka_5", 5);
        k5.GetComponent<Kulka>().TrigerDragonSkr.gameObject.AddComponent<TrigerGold>();
    }

    /// <summary>
    /// A chunk's coins, breakables and static pick-ups along its ground (local x 0..800). The first
    /// chunk holds only a coin group where the player comes up from its first dive. World 0's first
    /// easy set (the chunks of a level-1 run after the tutorial) is the calm stretch: rocks where
    /// the other chunks have houses and a cottage, whose breaking may slow time on its chance.
    /// </summary>
    static void FillChunkGameplay(Teren t, string name)
    {
        if (name == "Zamek") return;
        if (t.Pierwszy)
        {
            CoinGroup(t.transform, 650, 25);
            return;
        }
        CoinGroup(t.transform, 60, 22);
        Breakable("Plot", "Plot", t.transform, 200, new Vector2(8, 20));
        Breakable("Choinka", "Tree", t.transform, 260, new Vector2(12, 40));
        if (name.StartsWith("W0_L_Z0_"))
        {
            Rock("Kamien", t.transform, 330);
            Rock("Kamien2", t.transform, 400);
            Rock("Kamien3", t.transform, 540);
        }
        else
        {
            Breakable("Dom", "Domek", t.transform, 330, new Vector2(40, 40));
            Rock("Kamien", t.transform, 400);
            Cottage(t.transform, 470);
            Breakable("Dom2", "Domek", t.transform, 540, new Vector2(40, 40));
        }
        Barrel(t.transform, 610);
        Make("PowerUpSpamSt0", t.transform, typeof(PowerUpSpamSt)).transform.localPosition = new Vector3(680, Wysokosc, 0);
        PowerUpSpamSt zycie = Make("PowerUpSpamSt3", t.transform, typeof(PowerUpSpamSt)).GetComponent<PowerUpSpamSt>();
        zycie.Rodzaj = 3;
        zycie.transform.localPosition = new Vector3(740, Wysokosc, 0);
    }

    // ---- pieces ----

    static Transform Banner(string name, Transform parent, string clip)
    {
        GameObject b = Make(name, parent, typeof(Animation), typeof(OnEnablPlay));
        OnEnablPlay play = b.GetComponent<OnEnablPlay>();
        play.Anim = b.GetComponent<Animation>();
        play.Anim.clip = clip;
        play.Czas = 1.5f;
        b.SetActive(false);
        return b.transform;
    }

    /// <summary>Five coins in a row, counted by their CoinKont (all taken: a perfect jump).</summary>
    static void CoinGroup(Transform chunk, float x, float y)
    {
        CoinKont kont = Make("CoinKont", chunk, typeof(CoinKont)).GetComponent<CoinKont>();
        kont.transform.localPosition = new Vector3(x, y, 0);
        for (int i = 0; i < 5; i++)
        {
            GameObject coin = Make("Coin" + i, kont.transform, typeof(CoinSet), typeof(CircleCollider2D), typeof(tk2dSpriteAnimator), typeof(MeshRenderer));
            coin.transform.localPosition = new Vector3(20 * i, 0, 0);
            coin.GetComponent<CircleCollider2D>().isTrigger = true;
            coin.GetComponent<CircleCollider2D>().radius = 8f;
            CoinSet set = coin.GetComponent<CoinSet>();
            set.Anim = coin.GetComponent<tk2dSpriteAnimator>();
            set.CoinKontSkr = kont;
        }
    }

    /// <summary>A fence, tree or house that TrigerDragon breaks by its tag.</summary>
    static void Breakable(string name, string tag, Transform chunk, float x, Vector2 size)
    {
        GameObject go = Make(name, chunk, typeof(BoxCollider2D));
        go.layer = LayerRozwalki;
        go.tag = tag;
        go.transform.localPosition = new Vector3(x, size.y / 2, 0);
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        go.GetComponent<BoxCollider2D>().size = size;
    }

    /// <summary>A rock the player's body breaks: its piece flies off and the player recoils.</summary>
    static void Rock(string name, Transform chunk, float x)
    {
        Kamien k = Make(name, chunk, typeof(Kamien), typeof(BoxCollider2D)).GetComponent<Kamien>();
        k.transform.localPosition = new Vector3(x, 10, 0);
        k.GetComponent<BoxCollider2D>().isTrigger = true;
        k.GetComponent<BoxCollider2D>().size = new Vector2(24, 20);
        k.DoWylaczenia = Make("Skala", k.transform);
    }

    /// <summary>A cottage (Domek) the player's body smashes: whole shape off, ruin on, debris out.</summary>
    static void Cottage(Transform chunk, float x)
    {
        Domek d = Make("Chata", chunk, typeof(Domek), typeof(BoxCollider2D)).GetComponent<Domek>();
        d.transform.localPosition = new Vector3(x, Wysokosc, 0);
        d.GetComponent<BoxCollider2D>().isTrigger = true;
        d.GetComponent<BoxCollider2D>().size = new Vector2(40, 40);
        d.DoWylaczenia = Make("Cala", d.transform);
        d.DoWlaczenia = Make("Ruina", d.transform);
        d.DoWlaczenia.SetActive(false);
        d.ExploCel = Make("ExploCel", d.transform).transform;
        d.ExploCel.localPosition = new Vector3(0, 20, 0);
    }

    /// <summary>A barrel (OnTrigRozw) that breaks once into two planks.</summary>
    static void Barrel(Transform chunk, float x)
    {
        OnTrigRozw r = Make("Beczka", chunk, typeof(OnTrigRozw), typeof(BoxCollider2D)).GetComponent<OnTrigRozw>();
        r.transform.localPosition = new Vector3(x, 12, 0);
        r.GetComponent<BoxCollider2D>().isTrigger = true;
        r.GetComponent<BoxCollider2D>().size = new Vector2(20, 24);
        r.Srodek = Make("Srodek", r.transform).transform;
        r.DoWylaczenia = new[] { Make("Cala", r.transform) };
        GameObject ruina = Make("Ruina", r.transform);
        ruina.SetActive(false);
        r.Wlaczenia = new[] { ruina };
        r.Dzwiek = new[] { "derbis2" };
        r.Odlamki = new[] { "Deska", "Deska" };
        r.OdlamkiPoz = new[] { At("Odlamek0", r.transform, -6, 0), At("Odlamek1", r.transform, 6, 0) };
        r.ExploParticle = true;
        r.Dym = true;
        r.DymSize = 40f;
    }

    static void CoinBag(string path, int coins)
    {
        GameObject bag = Resource(path, typeof(CoinPhysics), typeof(Rigidbody2D), typeof(CircleCollider2D));
        bag.GetComponent<Rigidbody2D>().gravityScale = Gravity;
        bag.GetComponent<CircleCollider2D>().radius = 8f;
        for (int i = 0; i < coins; i++) Part("Moneta" + i, bag);
    }

    static GameObject Blast(string name, int layer, string tag)
    {
        GameObject b = Prefab(name, typeof(Bobma), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(tk2dSprite));
        b.layer = layer;
        b.tag = tag;
        b.GetComponent<CircleCollider2D>().isTrigger = true;
        b.GetComponent<CircleCollider2D>().radius = 0.5f;
        b.GetComponent<Rigidbody2D>().isKinematic = true;
        b.GetComponent<Bobma>().KolorSprite = b.GetComponent<tk2dSprite>();
        return b;
    }

    /// <summary>A piece the dragon knocks loose: a trigger circle on the physics layer.</summary>
    static void Thrown(GameObject piece, float radius)
    {
        piece.layer = LayerFizyki;
        piece.GetComponent<CircleCollider2D>().isTrigger = true;
        piece.GetComponent<CircleCollider2D>().radius = radius;
    }

    static void ZabijPo(GameObject prefab, float min, float max)
    {
        Zabij z = prefab.GetComponent<Zabij>();
        z.NamePool = "P";
        z.TimeDoZabiciaMin = min;
        z.TimeDoZabiciaMax = max;
    }

    static void WithPartHit(GameObject player)
    {
        player.GetComponent<Kulka>().PartHit = Part("PartHit", player, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
    }

    /// <summary>A copy of the player prefab of that kind, with the countdown back (OdliczSmok, JakDlugo 9 s).</summary>
    static GameObject PlayerVariant(string name, int kind)
    {
        GameObject p = EngineLoop.MakeAsset(() => (GameObject)Object.Instantiate(playerPrefab));
        p.name = name;
        p.GetComponent<Kulka>().RodzajSmoka = kind;
        p.AddComponent<OdliczSmok>();
        EngineLoop.RegisterResource("Prefab/" + name, p);
        return p;
    }
}
