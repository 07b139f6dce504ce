using System;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

/// <summary>
/// What scene 0, the chunks and the prefabs hold for enemies, the prince, bosses and levels, pause, tutorial and revive.
/// </summary>
public static partial class Scenes
{
    // Enemy bodies, their shots and hazards, and corpses: layers no script tests, so these react only
    // to the layers their own scripts name (11 the dragon, 24 thrown pieces, 19 water...).
    const int EnemyLayer = 13;
    const int ShotLayer = 17;
    const int CorpseLayer = 15;
    const int DragonLayer = 11;
    const int DrillLayer = 1;
    const int WaterLayer = 19;
    const int SheepLayer = 25;
    const int BirdLayer = 31;
    // Gravity of the things that fly in arcs (shots, corpses, debris).
    const float ShotGravity = 30f;
    // How high above the ground top (y 0) walkers and riders stand.
    const float StandY = 12f;

    /// <summary>
    /// A body that walks or drives on the ground: the physics stand-in has no collision response to
    /// hold it up, so it has no gravity and its height is frozen (a knock-back moves it along only).
    /// </summary>
    static void Stand(GameObject body)
    {
        Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
        rb.gravityScale = 0f;
        rb.constraints = RigidbodyConstraints2D.FreezePositionY;
    }

    static void BuildEnemies()
    {
        // The camera's mark at the end of a boss fight (EndBossFight moves it onto the last boss).
        Master.CelKam = Make("CelKam", null).transform;
    }

    static void RegisterEnemies()
    {
        // Animation events: a soldier's attack throws (Przekaznik.Atak); the standing attack that
        // crews play shoots aimed (Przekaznik.AtakLucznik).
        EngineLoop.RegisterClip("Atack", 0.6f, new AnimationEvent(0.3f, "Atak"));
        EngineLoop.RegisterClip("Atack_GdyStoi", 0.6f, new AnimationEvent(0.3f, "AtakLucznik"));

        RegisterShots();
        RegisterSoldiers();
        RegisterRiders();
        RegisterCarts();
        RegisterChariot();
        RegisterWaterFolk();
        RegisterBirdsAndSheep();
        RegisterHazards();
        RegisterCastle();

        // What the pause, tutorial and revive prefabs say (their labels' Inspector texts).
        WindowText("Prefab/PauzaWindow", "PauzaNapis", "Pause");
        WindowText("Prefab/TutWindow", "TutNapis", "Touch to dive, release to jump out");
        WindowText("Prefab/ReviveBtn", "ReviveCena", "Revive: 500 coins");
        WindowText("Prefab/ReviveBtnForAds", "ReviveReklama", "Revive: watch an ad");
    }

    static void WindowText(string path, string name, string text)
    {
        GameObject window = Resources.Load(path, typeof(GameObject)) as GameObject;
        Part(name, window, typeof(UILabel)).GetComponent<UILabel>().text = text;
    }

    // ---- shots ----

    static void RegisterShots()
    {
        // A thrown spear or arrow: Wlucznia (layer 11 costs Life, ground despawns it), stuck copies.
        GameObject stuck = Prefab("WluczniaWbita", typeof(Zabij));
        ZabijPo(stuck, 1f, 2f);
        // An axe that lands stays in the ground as a blade: it hurts the dragon once and breaks.
        GameObject mina = Prefab("TopurMina", typeof(Zabij), typeof(Killer), typeof(CircleCollider2D));
        mina.layer = ShotLayer;
        ZabijPo(mina, 4f, 6f);
        mina.GetComponent<Killer>().Topor = true;
        mina.GetComponent<CircleCollider2D>().isTrigger = true;
        mina.GetComponent<CircleCollider2D>().radius = 6f;

        Shot("Prefab/Wlucznia", stuck.transform, null);
        Shot("Prefab/Strzala", stuck.transform, w => w.Moc = 0.25f);
        Shot("Prefab/Oszczep", stuck.transform, null);
        Shot("Prefab/PocikKula", stuck.transform, w => w.Moc = 0.25f);
        Shot("Prefab/Topor", stuck.transform, w => { w.Topur = true; w.TopurMina = mina.transform; });
        Shot("Prefab/Butelka", stuck.transform, w => w.Butelka = true);
        Shot("Prefab/Beczka", stuck.transform, w => w.Beczka = true);
        Debris("Prefab/Expl");
        // A burning barrel leaves a small lava puddle: it burns the dragon once, then goes out.
        GameObject kuka = Resource("Prefab/LawaKuka", typeof(Killer), typeof(CircleCollider2D), typeof(Zabij));
        kuka.layer = ShotLayer;
        kuka.GetComponent<Killer>().lawa = true;
        kuka.GetComponent<Killer>().MalaLawa = true;
        kuka.GetComponent<CircleCollider2D>().isTrigger = true;
        kuka.GetComponent<CircleCollider2D>().radius = 8f;
        ZabijPo(kuka, 3f, 5f);
    }

    static void Shot(string path, Transform stuck, Action<Wlucznia> configure)
    {
        GameObject s = Resource(path, typeof(Wlucznia), typeof(Rigidbody2D), typeof(CircleCollider2D));
        s.layer = ShotLayer;
        s.GetComponent<Rigidbody2D>().gravityScale = ShotGravity;
        s.GetComponent<CircleCollider2D>().isTrigger = true;
        s.GetComponent<CircleCollider2D>().radius = 4f;
        Wlucznia w = s.GetComponent<Wlucznia>();
        w.Czas = 3f;
        w.WluczniaAnim = stuck;
        w.GroundLayer = 1 << GroundLayer;
        w.PlayerLayer = 1 << DragonLayer;
        w.DZwieki = new[] { "Audio/Stuk0", "Audio/Stuk1" };
        configure?.Invoke(w);
    }

    /// <summary>A flying piece: a body that falls and goes back to pool P after a while.</summary>
    static GameObject Debris(string path)
    {
        GameObject d = Resource(path, typeof(Rigidbody2D), typeof(Zabij));
        d.layer = CorpseLayer;
        d.GetComponent<Rigidbody2D>().gravityScale = ShotGravity;
        ZabijPo(d, 1.5f, 2.5f);
        return d;
    }

    // ---- foot soldiers and archers ----

    static GameObject soldierCorpse;

    static void RegisterSoldiers()
    {
        // The corpse a killed soldier leaves: it flies off and returns to the pool after 2.5 s.
        soldierCorpse = Prefab("RycerzDethWrog", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(EnemyDeth), typeof(Animation));
        soldierCorpse.layer = CorpseLayer;
        soldierCorpse.GetComponent<Rigidbody2D>().gravityScale = ShotGravity;
        soldierCorpse.GetComponent<CircleCollider2D>().radius = 8f;
        EnemyDeth deth = soldierCorpse.GetComponent<EnemyDeth>();
        deth.Anim = soldierCorpse.GetComponent<Animation>();
        deth.obiek = Part("Sprite", soldierCorpse, typeof(SpriteRenderer));
        deth.AudioStuk = Clip("Stuk");
        deth.Krzyk = new[] { Clip("Krzyk0"), Clip("Krzyk1"), Clip("Krzyk2") };

        // AkcjaState picks what a soldier does once it sees the player: 3 throws and runs off, 5 paces
        // the player and strikes, 6 charges along, 7 runs ahead and shoots.
        Soldier("Prefab/Rycerz", "Wlucznia", 3, w => w.Wlocznik = true);
        Soldier("Prefab/Lucznik", "Strzala", 7, null);
        Soldier("Prefab/Tarczownik", "Wlucznia", 5, null);
        Soldier("Prefab/RycerzSpartan", "Wlucznia", 6, null);
        Soldier("Prefab/Pirat1", "Topor", 3, null);
        Soldier("Prefab/Pirat2", "Butelka", 3, null);
        Soldier("Prefab/Pirat3", "Beczka", 3, w => w.Dym = true);
    }

    static GameObject Soldier(string path, string nabuj, int akcja, Action<Wrog> configure)
    {
        GameObject s = Resource(path, typeof(Wrog), typeof(Rigidbody2D), typeof(BoxCollider2D));
        s.layer = EnemyLayer;
        Stand(s);
        s.GetComponent<BoxCollider2D>().size = new Vector2(12, 24);
        s.GetComponent<BoxCollider2D>().offset = new Vector2(0, 12);
        Wrog w = s.GetComponent<Wrog>();
        w.trans = s.transform;
        w.NabujNazwa = nabuj;
        w.PodlozeMAska = 1 << GroundLayer;
        w.whatIsGround = 1 << GroundLayer;
        w.SKiled = new[] { Clip("Killed0"), Clip("Killed1") };
        w.ChargeA = new[] { "Audio/Charge0", "Audio/Charge1" };
        w.RycerzDeth = soldierCorpse.transform;

        GameObject model = Part("Model", s, typeof(Animator), typeof(Przekaznik));
        model.GetComponent<Przekaznik>().WrogSkr = w;
        w.Anim = model.GetComponent<Animator>();
        w.Trzymak = Part("Trzymak", model).transform;
        w.WluczniaKont = Part("WluczniaKont", s).transform;
        w.WluczniaKont.localPosition = new Vector3(-6, 22, 0);

        GameObject wykr = Part("Wykrywacz", s, typeof(Wykrywacz));
        Wykrywacz wk = wykr.GetComponent<Wykrywacz>();
        wk.WrogSkr = w;
        wk.AkcjaState = akcja;
        w.WykrSkr = wk;
        configure?.Invoke(w);
        return s;
    }

    // ---- riders (Car_ on a Kon) ----

    static void RegisterRiders()
    {
        Resource("Prefab/PrelMin", typeof(UISprite));
        GameObject skwak = Debris("Prefab/Skwak");

        Rider("Prefab/KonRyc1", 5f, 10, false, skwak.transform, null);
        Rider("Prefab/KonRyc_B", 8f, 30, true, skwak.transform, null);
        // The war elephant carries three riders who throw (Anims), who jump off when it dies.
        Rider("Prefab/KonSlon", 8f, 20, false, skwak.transform, (kon, r) =>
        {
            r.Anims = new[]
            {
                r.Anim,
                Part("Jezdziec1", kon, typeof(Animator)).GetComponent<Animator>(),
                Part("Jezdziec2", kon, typeof(Animator)).GetComponent<Animator>()
            };
            r.Anim = null;
            r.Spamownik = Part("Spamownik", kon).transform;
            r.Spamownik.localPosition = new Vector3(0, 40, 0);
            r.Pocisk = Resources.Load("Prefab/Oszczep", typeof(Transform)) as Transform;
        });
    }

    /// <summary>
    /// A pooled root holding the horse: Kon moves it, Car_ takes the hits (its death despawns the
    /// root), Rycerz attacks, Run_ (Run_Boss for a boss) keeps it on screen, RigSpawnSetup resets it.
    /// </summary>
    static GameObject Rider(string path, float life, int nagroda, bool boss, Transform skwak, Action<GameObject, Rycerz> configure)
    {
        GameObject root = Resource(path);
        root.layer = EnemyLayer;
        GameObject kon = Mount(root, "Kon", life, nagroda, boss);
        kon.AddComponent<Rycerz>();
        Rycerz r = kon.GetComponent<Rycerz>();
        r.CarSkr = kon.GetComponent<Car_>();
        r.KonSkr = kon.GetComponent<Kon>();
        r.Anim = Part("Jezdziec", kon, typeof(Animator)).GetComponent<Animator>();
        r.Skwaki = new[] { skwak, skwak };
        r.Ryc_Hurt = Clip("RycHurt");
        r.Ryc_AtakLong = new[] { Clip("RycAtakLong0"), Clip("RycAtakLong1") };
        r.Ryc_AtakShort = new[] { Clip("RycAtakShort0"), Clip("RycAtakShort1") };
        r.SprajkLud = Part("Lod", kon);
        r.SprajkLud.SetActive(false);
        r.CarSkr.WrogNaKonu = !boss;
        r.CarSkr.CanBeFreez = true;
        configure?.Invoke(kon, r);
        return root;
    }

    /// <summary>What every Car_ vehicle has: the moving Kon with its body, hit box, health bar and mover.</summary>
    static GameObject Mount(GameObject root, string name, float life, int nagroda, bool boss)
    {
        GameObject kon = Part(name, root, typeof(Kon), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Car_), typeof(RigSpawnSetup), typeof(AudioSource));
        kon.transform.localPosition = new Vector3(0, StandY, 0);
        Stand(kon);
        kon.GetComponent<BoxCollider2D>().isTrigger = true;
        kon.GetComponent<BoxCollider2D>().size = new Vector2(40, 30);
        kon.GetComponent<BoxCollider2D>().offset = new Vector2(0, 15);
        Kon k = kon.GetComponent<Kon>();
        k.SprajtRend = Part("Sprite", kon, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        k.Anim = Part("KonModel", kon, typeof(Animator)).GetComponent<Animator>();
        k.PodlozeMAska = 1 << GroundLayer;
        k.KonAudio = kon.GetComponent<AudioSource>();
        k.ChangeSpeedAnim = true;
        Car_ c = kon.GetComponent<Car_>();
        c.KonSkr = k;
        c.LifeSetup = life;
        c.Nagroda = nagroda;
        c.Boss = boss;
        GameObject prel = Part("Prel", kon, typeof(Prel));
        prel.transform.localPosition = new Vector3(0, 50, 0);
        prel.SetActive(false);
        c.PrelSkr = prel.GetComponent<Prel>();
        RigSpawnSetup rs = kon.GetComponent<RigSpawnSetup>();
        rs.ElemntyRig = new[] { kon.GetComponent<Rigidbody2D>() };
        if (boss)
        {
            kon.AddComponent<Run_Boss>();
            Run_Boss rb = kon.GetComponent<Run_Boss>();
            rb.KonSkr = k;
            rb.CarSkr = c;
            rb.RigSpawnSetupSkr = rs;
            rb.Ground = 1 << GroundLayer;
            rb.Dzwieki = new[] { "Audio/Boss0", "Audio/Boss1" };
        }
        else
        {
            kon.AddComponent<Run_>();
            Run_ run = kon.GetComponent<Run_>();
            run.KonSkr = k;
            run.CarSkr = c;
            run.RigSpawnSetupSkr = rs;
        }
        return kon;
    }

    // ---- carts and their archer crews ----

    static void RegisterCarts()
    {
        Cart("Prefab/Woz", 5f, 10, false, 2, w => w.DuzyBoom = true);
        Cart("Prefab/WozNuke", 5f, 10, false, 0, w => w.Nuke = true);
        Cart("Prefab/WozLucz", 8f, 15, false, 3, null);
        // The bosses (Master.Bossy): armoured carts with crews that take several sword hits.
        Cart("Prefab/WozBoss", 12f, 40, true, 3, w => w.DuzyBoom = true);
        Cart("Prefab/WozBoss2", 15f, 50, true, 4, w => w.DuzyBoom = true);
        Cart("Prefab/WozBoss3", 10f, 40, true, 2, w => w.Nuke = true);
        Cart("Prefab/WozBoss4", 20f, 60, true, 5, w => w.DuzyBoom = true);
    }

    static GameObject Cart(string path, float life, int nagroda, bool boss, int crew, Action<WozZCzyms> configure)
    {
        GameObject root = Resource(path);
        root.layer = EnemyLayer;
        GameObject woz = Mount(root, "Woz", life, nagroda, boss);
        Car_ c = woz.GetComponent<Car_>();
        c.MegaBoss = boss;
        if (boss) c.PartKont = Part("PartKont", woz).transform;
        woz.AddComponent<WozZCzyms>();
        WozZCzyms wz = woz.GetComponent<WozZCzyms>();
        wz.CarSkr = c;
        configure?.Invoke(wz);
        if (crew > 0)
        {
            Armia a = Crew(woz, crew, "Prefab/Lucznik");
            woz.AddComponent<AtakZaloga>();
            AtakZaloga az = woz.GetComponent<AtakZaloga>();
            az.ArmiaSkr = a;
            az.CarSkr = c;
            az.trans = woz.transform;
        }
        return root;
    }

    /// <summary>An Armia on a vehicle: a seat per crew member, filled from Srodek with the named soldier.</summary>
    static Armia Crew(GameObject vehicle, int seats, string soldier)
    {
        vehicle.AddComponent<Armia>();
        Armia a = vehicle.GetComponent<Armia>();
        Transform[] konterey = new Transform[seats];
        for (int i = 0; i < seats; i++)
        {
            konterey[i] = Part("Siedzenie" + i, vehicle).transform;
            konterey[i].localPosition = new Vector3(-20 + 40f * i / Math.Max(1, seats - 1), 45, 0);
        }
        a.Konterey = konterey;
        a.Srodek = Part("Srodek", vehicle).transform;
        a.Srodek.localPosition = new Vector3(0, 45, 0);
        a.NazwaZolnierza = soldier;
        a.IloscZalogi = seats * 3;
        return a;
    }

    // ---- the chariot that carries the prince ----

    static void RegisterChariot()
    {
        // A broken chariot's pieces fly on and strike what they meet.
        foreach (string skr in new[] { "Prefab/Skr_", "Prefab/Skr_1", "Prefab/Skr_2" })
        {
            GameObject piece = Debris(skr);
            piece.AddComponent<CircleCollider2D>();
            Thrown(piece, 10f);
        }

        GameObject car = Resource("Prefab/Car_1", typeof(Car), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource), typeof(Demage));
        car.layer = EnemyLayer;
        Stand(car);
        car.GetComponent<BoxCollider2D>().isTrigger = true;
        car.GetComponent<BoxCollider2D>().size = new Vector2(60, 30);
        car.GetComponent<BoxCollider2D>().offset = new Vector2(0, 15);
        Car c = car.GetComponent<Car>();
        c.trans = car.transform;
        // Two thrown pieces break it.
        c.LifeSetup = 4f;
        c.PodlozeMAska = 1 << GroundLayer;
        c.whatIsGround = 1 << GroundLayer;
        c.KonAudio = car.GetComponent<AudioSource>();
        c.Anim = Part("Konie", car, typeof(Animator)).GetComponent<Animator>();
        c.Obiekty = new[] { Part("Nadwozie", car).transform, Part("Podwozie", car).transform };
        c.Kola = new[] { Part("Kolo0", car).transform, Part("Kolo1", car).transform };
        c.Sprawdzacz = Part("Sprawdzacz", car).transform;
        c.Sprawdzacz.localPosition = new Vector3(40, 10, 0);
        GameObject prel = Part("Prel", car, typeof(Prel));
        prel.transform.localPosition = new Vector3(0, 50, 0);
        prel.SetActive(false);
        c.PrelSkr = prel.GetComponent<Prel>();
        Demage d = car.GetComponent<Demage>();
        d.Czesci = new[] { Part("Czesc0", car), Part("Czesc1", car), Part("Czesc2", car) };
        c.DemageSkr = d;
        GameObject wykr = Part("Wykrywacz", car, typeof(Wykrywacz));
        wykr.GetComponent<Wykrywacz>().CarSkr = c;
        c.Wykrywacz = wykr;
        // The prince rides on it until it breaks (Car.Zabij seats him on the dragon).
        Part("Ksiaze", car, typeof(SpriteRenderer)).transform.localPosition = new Vector3(0, 30, 0);
    }

    // ---- boats and the pirate ship ----

    static void RegisterWaterFolk()
    {
        foreach (string cz in new[] { "Prefab/CZ_Ludka", "Prefab/CZ_LudkaP", "Prefab/CZ_LudkaK" }) Debris(cz);

        Boat("Prefab/Ludka_0", 0, null, 0);
        Boat("Prefab/Ludka_Arm0", 2, "Prefab/Lucznik", 0);
        Boat("Prefab/Ludka_ArmPir", 2, "Prefab/Pirat1", 0);
        Boat("Prefab/Ludka_Lucz_0", 0, null, 2);

        // The pirate ship: StatekCar under a pooled root, with a crew of archers.
        GameObject root = Resource("Prefab/KontStatekPiracki");
        root.layer = EnemyLayer;
        GameObject statek = Part("StatekPiracki", root, typeof(StatekCar), typeof(Rigidbody2D), typeof(BoxCollider2D));
        Stand(statek);
        statek.GetComponent<BoxCollider2D>().isTrigger = true;
        statek.GetComponent<BoxCollider2D>().size = new Vector2(120, 50);
        statek.GetComponent<BoxCollider2D>().offset = new Vector2(0, 10);
        StatekCar sc = statek.GetComponent<StatekCar>();
        sc.ArmiaSkr = Crew(statek, 3, "Prefab/Lucznik");
        sc.ArmiaSkr.Ludka = true;
    }

    /// <summary>
    /// A boat floating in Woda: blown up when the dragon drills through it from under the ground
    /// (its layer-1 drill leaving the boat while PodZiemiaOld). An armed boat carries an Armia crew
    /// that shoots; an archer boat has its own figures (Ludki, kept upright) and loads their arrows.
    /// </summary>
    static GameObject Boat(string path, int crew, string soldier, int figures)
    {
        GameObject b = Resource(path, typeof(Ludka), typeof(Rigidbody2D), typeof(BoxCollider2D));
        b.layer = EnemyLayer;
        b.GetComponent<Rigidbody2D>().gravityScale = 0f;
        b.GetComponent<BoxCollider2D>().isTrigger = true;
        b.GetComponent<BoxCollider2D>().size = new Vector2(60, 30);
        Ludka l = b.GetComponent<Ludka>();
        l.trans = b.transform;
        l.Nagroda = 10;
        if (crew > 0)
        {
            l.ArmiaSkr = Crew(b, crew, soldier);
            l.ArmiaSkr.Ludka = true;
        }
        for (int i = 0; i < figures; i++)
        {
            GameObject f = Part("Ludek" + i, b, typeof(Animator));
            f.transform.localPosition = new Vector3(-15 + 30 * i, 20, 0);
            l.Ludki.Add(f.transform);
            l.LudkiAnim.Add(f.GetComponent<Animator>());
        }
        return b;
    }

    // ---- birds and sheep ----

    static void RegisterBirdsAndSheep()
    {
        // A bird with a rider who shoots: eaten by the dragon (Kulka, layer 31) or hit by pieces.
        GameObject p = Resource("Prefab/Ptak", typeof(Ptak), typeof(Rigidbody2D), typeof(CircleCollider2D));
        p.layer = BirdLayer;
        p.GetComponent<Rigidbody2D>().gravityScale = 0f;
        p.GetComponent<CircleCollider2D>().isTrigger = true;
        p.GetComponent<CircleCollider2D>().radius = 10f;
        Ptak pt = p.GetComponent<Ptak>();
        pt.trans = p.transform;
        pt.GroundLayer = 1 << GroundLayer;
        pt.DlugoscMin = 80f;
        pt.DlugoscMax = 160f;
        pt.MojKolor = Color.black;
        pt.AnimLudek = Part("Ludek", p, typeof(Animation)).GetComponent<Animation>();
        pt.AnimPtak = Part("PtakModel", p, typeof(Animation)).GetComponent<Animation>();
        pt.Lufa = Part("Lufa", p).transform;
        pt.Ice = new[] { Part("Lod", p) };
        pt.Ice[0].SetActive(false);
        GameObject wykr = Part("Wykrywacz", p, typeof(Wykrywacz));
        wykr.GetComponent<Wykrywacz>().PtakSkr = pt;
        pt.Wykrywacz = wykr.transform;

        // A sheep: eaten on layer 25 (Kulka counts Master.ileOwiec); it bleats now and then.
        GameObject o = Resource("Prefab/Owca", typeof(CircleCollider2D), typeof(AudioSource), typeof(owcaSound));
        o.layer = SheepLayer;
        o.GetComponent<CircleCollider2D>().isTrigger = true;
        o.GetComponent<CircleCollider2D>().radius = 8f;
        o.GetComponent<owcaSound>().Klipy = new[] { "Audio/Owca0", "Audio/Owca1" };
        // The burst of wool when one is eaten (Kulka sets its colour, size and speed on Master first).
        GameObject puch = Resource("Prefab/PExploOwca", typeof(ParticleSystem), typeof(PartSizeSpeed), typeof(Partikle_Sp));
        puch.GetComponent<PartSizeSpeed>().Dym = puch.GetComponent<ParticleSystem>();
        puch.GetComponent<Partikle_Sp>().Partikle = puch.GetComponent<ParticleSystem>();
    }

    // ---- hazards ----

    static void RegisterHazards()
    {
        // The cannon's ball: a Killer flying left, gone after a while.
        GameObject ball = Resource("Prefab/PociskArm", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Killer), typeof(Zabij));
        ball.layer = ShotLayer;
        ball.GetComponent<Rigidbody2D>().gravityScale = 2f;
        ball.GetComponent<CircleCollider2D>().isTrigger = true;
        ball.GetComponent<CircleCollider2D>().radius = 6f;
        ZabijPo(ball, 3f, 3f);
        ball.GetComponent<Killer>().Topor = true;
    }

    // ---- the prince, the saddles and the drill (on the player prefab, before any copy of it) ----

    static void PlayerForEnemies(GameObject player)
    {
        // The prince seated on the dragon (Kulka.KsiazeZlapany): a random hair style and colour.
        GameObject ks = Prefab("KsiazeNaSmoku", typeof(Ksiaze), typeof(Animator));
        Ksiaze k = ks.GetComponent<Ksiaze>();
        k.Anim = ks.GetComponent<Animator>();
        k.Wlosy = new[] { Part("Wlosy0", ks, typeof(tk2dSprite)).GetComponent<tk2dSprite>(), Part("Wlosy1", ks, typeof(tk2dSprite)).GetComponent<tk2dSprite>() };
        k.Kolory = new[] { Color.yellow, Color.black, Color.red };
        k.DzwiekCheckpont = Clip("Checkpoint");
        Kulka kulka = player.GetComponent<Kulka>();
        kulka.KsiazeNaSmoku = ks.transform;

        // The last two tail segments are saddles: a seat (Zaczep) and a layer-11 trigger two levels
        // under the segment, which a rope (Lina) reads to take the prince off.
        GameObject saddle = SaddleWagon();
        for (int i = 3; i < kulka.Wagon.Length; i++) kulka.Wagon[i] = saddle;

        // The drill: the layer-1 trigger whose leaving a boat, while underground, blows it up.
        GameObject drill = Part("Wiertlo", player, typeof(CircleCollider2D));
        drill.layer = DrillLayer;
        drill.GetComponent<CircleCollider2D>().isTrigger = true;
        drill.GetComponent<CircleCollider2D>().radius = PlayerRadius;
        Resource("Prefab/StPart");
    }

    /// <summary>A tail segment as World's Wagon, with a saddle.</summary>
    static GameObject SaddleWagon()
    {
        GameObject wagon = Prefab("WagonSiodlo", typeof(KulaOgon), typeof(Rigidbody2D));
        wagon.layer = 12;
        wagon.GetComponent<Rigidbody2D>().isKinematic = true;
        KulaOgon ogon = wagon.GetComponent<KulaOgon>();
        ogon.Kontener = Part("Kontener", wagon).transform;
        ogon.SprajktKont = Part("SprajktKont", ogon.Kontener.gameObject).transform;
        ogon.Cien = Part("Cien", wagon).transform;
        ogon.SiedzDlaKsiezni = Part("SiedzDlaKsiezni", ogon.Kontener.gameObject).transform;
        ogon.Siodlo = true;
        ogon.Zaczep = Part("Zaczep", ogon.Kontener.gameObject).transform;
        GameObject trig = Part("Siodlo", ogon.Kontener.gameObject, typeof(CircleCollider2D));
        trig.layer = DragonLayer;
        trig.GetComponent<CircleCollider2D>().isTrigger = true;
        trig.GetComponent<CircleCollider2D>().radius = 8f;
        return wagon;
    }

    // ---- the castle that opens a boss phase ----

    static void RegisterCastle()
    {
        // Its base detector starts the boss phase (Wykryw_Baza) once the player passes it.
        Teren t = castlePrefab.GetComponent<Teren>();
        t.WykrBaza.AddComponent<Wykryw_Baza>();
        t.WykrBaza.GetComponent<Wykryw_Baza>().TerenSkr = t;
    }

    // ---- chunks ----

    static void FillChunkEnemies(Teren t, string name)
    {
        if (name == "Zamek")
        {
            // The castle: the window the camera shows at the boss phase, the bosses' spawn point.
            t.Okno = At("Okno", t.transform, 500, 150);
            t.CarBoss = At("CarBoss", t.transform, 600, 0);
            return;
        }
        if (name.Contains("_Baza_"))
        {
            t.OwcaSpamer = At("OwcaSpamer", t.transform, 300, 8);
            return;
        }
        if (name == "W0_T_0" || name == "W0_T_1" || name.StartsWith("W0_S"))
        {
            // Tutorial and drop chunks: sheep, and the chariot with its prince in the second.
            t.OwcaSpamer = At("OwcaSpamer", t.transform, 400, 8);
            if (name == "W0_T_1") t.CarSpamer = At("CarSpamer", t.transform, 600, StandY);
            return;
        }

        int world = name[1] - '0';
        bool hard = name.Contains("_T_");
        int set = name[name.IndexOf("_Z") + 2] - '0';

        // Every level chunk: foot soldiers (gated by level and distance in Teren.Spamowanie), sheep,
        // birds, a rope that takes a seated prince off.
        t.SpamerRycerz = At("SpamerRycerz", t.transform, 500, StandY);
        t.LucznikSpamer = At("LucznikSpamer", t.transform, 650, StandY);
        t.TarczownikSpamer = At("TarczownikSpamer", t.transform, 350, StandY);
        t.OwcaSpamer = At("OwcaSpamer", t.transform, 250, 8);
        t.PtakiSpamer = At("PtakiSpamer", t.transform, 700, 120);
        Rope(t, 760);
        if (!hard)
        {
            if (set != 1) t.CarSpamer = At("CarSpamer", t.transform, 600, StandY);
            return;
        }

        // Hard chunks: riders, spartans, pirates; carts with archer crews from the first world's
        // second set on (the first level's hard set has the chariot instead); from world 1 on
        // water and hazards.
        if (world >= 1 || set >= 1) t.WozSpamer = At("WozSpamer", t.transform, 550, 0);
        else t.CarSpamer = At("CarSpamer", t.transform, 550, StandY);
        t.WozLucz = At("WozLucz", t.transform, 450, 0);
        t.KonRyc1Spam = At("KonRyc1Spam", t.transform, 600, 0);
        t.SlonSpam = At("SlonSpam", t.transform, 700, 0);
        t.SpamerSpartan = At("SpamerSpartan", t.transform, 400, StandY);
        if (set == 2)
        {
            t.SpamerPirat1 = At("SpamerPirat1", t.transform, 300, StandY);
            t.SpamerPirat2 = At("SpamerPirat2", t.transform, 450, StandY);
            t.SpamerPirat3 = At("SpamerPirat3", t.transform, 600, StandY);
        }
        if (world >= 1)
        {
            Water(t);
            Cannon(t, 780);
            Spikes(t, 150);
        }
        if (world >= 2)
        {
            Blade(t, 320);
            RollingStone(t, 700);
            Rocket(t, 500);
        }
        if (world >= 3)
        {
            Homing(t, 790);
            if (set == 2) LavaBall(t);
        }
    }

    static void Rope(Teren t, float x)
    {
        GameObject lina = Make("Lina", t.transform, typeof(Lina), typeof(BoxCollider2D));
        lina.transform.localPosition = new Vector3(x, 60, 0);
        lina.GetComponent<BoxCollider2D>().isTrigger = true;
        lina.GetComponent<BoxCollider2D>().size = new Vector2(6, 140);
    }

    /// <summary>Water (layer 19) from x 100 to 400 of the chunk, its surface at the ground top; boats at its spawn points, and the pirate ship.</summary>
    static void Water(Teren t)
    {
        GameObject w = Make("Woda", t.transform, typeof(Woda), typeof(BoxCollider2D));
        w.layer = WaterLayer;
        w.transform.localPosition = new Vector3(250, 0, 0);
        w.GetComponent<BoxCollider2D>().isTrigger = true;
        w.GetComponent<BoxCollider2D>().size = new Vector2(300, 200);
        w.GetComponent<BoxCollider2D>().offset = new Vector2(0, -100);
        Woda woda = w.GetComponent<Woda>();
        woda.Poziom = At("Poziom", w.transform, 0, 0);
        woda.SamperArm = new[] { At("SamperArm", w.transform, -100, 4) };
        woda.SamperLucz = new[] { At("SamperLucz", w.transform, 0, 4) };
        woda.SpamerArmPirat_ = new[] { At("SpamerArmPirat", w.transform, 100, 4) };
        t.StatekPiracki = At("StatekPiracki", t.transform, 380, 10);
    }

    static GameObject Hazard(Teren t, string name, float x, float y, float radius, params Type[] components)
    {
        GameObject h = Make(name, t.transform, components);
        h.layer = ShotLayer;
        h.transform.localPosition = new Vector3(x, y, 0);
        CircleCollider2D c = h.AddComponent<CircleCollider2D>();
        c.isTrigger = true;
        c.radius = radius;
        return h;
    }

    static void Cannon(Teren t, float x)
    {
        GameObject a = Make("Armata", t.transform, typeof(Armata), typeof(Animator));
        a.transform.localPosition = new Vector3(x, 0, 0);
        Armata ar = a.GetComponent<Armata>();
        ar.Anim = a.GetComponent<Animator>();
        ar.Wyrzutnia = At("Wyrzutnia", a.transform, -10, 20);
    }

    static void Spikes(Teren t, float x)
    {
        Hazard(t, "Kolce", x, 2, 8, typeof(Kolce));
    }

    static void Blade(Teren t, float x)
    {
        Hazard(t, "Topor", x, 20, 8, typeof(Killer));
    }

    static void RollingStone(Teren t, float x)
    {
        GameObject s = Hazard(t, "StonePocisk", x, 15, 12, typeof(StonePocisk), typeof(Rigidbody2D), typeof(Killer));
        s.GetComponent<Rigidbody2D>().gravityScale = 0f;
        s.GetComponent<StonePocisk>().SpeedX = -60f;
        s.GetComponent<StonePocisk>().SpeedRot = 200f;
    }

    static void Rocket(Teren t, float x)
    {
        GameObject r = Hazard(t, "Rocket", x, 300, 6, typeof(Rocket), typeof(Rigidbody2D), typeof(Killer));
        r.GetComponent<Rigidbody2D>().gravityScale = 0f;
        r.GetComponent<Rocket>().Speed = -60f;
    }

    static void Homing(Teren t, float x)
    {
        GameObject s = Hazard(t, "Scigacz", x, 200, 8, typeof(Scigacz), typeof(Killer));
        s.GetComponent<Scigacz>().Speed = 120f;
    }

    /// <summary>The lava ball that hangs ahead of the player and drops on the ground below it: big lava burns to death.</summary>
    static void LavaBall(Teren t)
    {
        GameObject l = Make("Lawa", t.transform, typeof(Lawa), typeof(SmoothTrail));
        l.transform.localPosition = new Vector3(400, 1000, 0);
        Lawa lawa = l.GetComponent<Lawa>();
        lawa.LayerTrasa = 1 << GroundLayer;
        lawa.TrailLAwa = l.GetComponent<SmoothTrail>();
        lawa.KoniecRaycasta = At("KoniecRaycasta", l.transform, 0, -1000);
        GameObject kula = Make("KulaLawowa", l.transform, typeof(Killer), typeof(CircleCollider2D));
        kula.layer = ShotLayer;
        kula.GetComponent<CircleCollider2D>().isTrigger = true;
        kula.GetComponent<CircleCollider2D>().radius = 10f;
        kula.GetComponent<Killer>().lawa = true;
        lawa.KulaLawowa = kula.transform;
    }

    static AudioClip Clip(string name)
    {
        return Resources.Load("Audio/" + name, typeof(AudioClip)) as AudioClip;
    }
}
