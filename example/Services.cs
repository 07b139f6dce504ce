using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What scene 0, the chunks and the prefabs hold for cloud save, reset, language, sound, colours, cross-promo, back key and intro.
/// </summary>
public static partial class Scenes
{
    static void BuildServices()
    {
        Transform menu = IntManager.MenuBtny.transform;

        // The menu's settings buttons: reset the data (opens Prefab/WindowResetD) and send it to the cloud.
        Make("btnResetD", menu, typeof(btnResetD));
        Make("btnSendD", menu, typeof(btnSendD));

        // Labels that take their text from the text table (Teksty[5] "Level", Teksty[9] "Coins").
        Label("LevelNapis", menu, "").gameObject.AddComponent<FontSetup>().id = 5;
        Label("CoinsNapis", menu, "").gameObject.AddComponent<FontSetup>().id = 9;

        // The game's logo: its own renderer, or a language's logo prefab (LogoChin, on FontCheck).
        Make("Logo", menu, typeof(MeshRenderer), typeof(LogoChin));

        // The cross-promo banner: its animated part blinks on and off (Odliczaj).
        GameObject reklama = Make("ReklamaDh2", menu, typeof(ReklamaDh2));
        reklama.GetComponent<ReklamaDh2>().Anim = Make("AnimDH2", reklama.transform, typeof(Animator)).GetComponent<Animator>();

        // The cover shown at the end of the intro.
        IntManager.ZaslonaObj = Make("Zaslona", GuiRoot);
        IntManager.ZaslonaObj.SetActive(false);

        BuildKolory();
        BuildIntro();
    }

    static void RegisterServices()
    {
        // The logos LogoChin loads for languages 5 and 6.
        Resource("Prefab/LogoT_P");
        Resource("Prefab/LogoS_P");
    }

    // ---- colours ----

    /// <summary>
    /// The menu's background follows the sky's colour sets (GradientBackground.ZmieniamTlo): a building
    /// (BuilColor), a cloud (ChmKolor), a hill with fill and edge materials and a fog (ColorTest), and a
    /// shadow that Master tints (cien, Master.CienKolor).
    /// </summary>
    static void BuildKolory()
    {
        // Level 1's cycle (GradientBackground.ZestawKolorow(1) gives the same), so the sky changes every 6 s.
        Kamera2d.GetComponent<GradientBackground>().Zestaw = new List<int> { 0, 2 };

        Transform tlo = Make("Tlo", null).transform;

        BuilColor budynek = Make("Budynek", tlo, typeof(BuilColor)).GetComponent<BuilColor>();
        budynek.SprajtyBuild = new[] { Make("Sciana", budynek.transform, typeof(tk2dSprite)).GetComponent<tk2dSprite>() };
        budynek.SprajtyOkno = new[] { Make("OknoB", budynek.transform, typeof(tk2dSprite)).GetComponent<tk2dSprite>() };
        budynek.SprajtyGlow = new[] { Make("Glow", budynek.transform, typeof(tk2dSprite)).GetComponent<tk2dSprite>() };

        ChmKolor chmura = Make("Chmura", tlo, typeof(ChmKolor)).GetComponent<ChmKolor>();
        chmura.Sprajty = new[] { Make("ChmuraSprite", chmura.transform, typeof(tk2dSprite)).GetComponent<tk2dSprite>() };

        GameObject pagorek = Make("Pagorek", tlo, typeof(MeshRenderer), typeof(ColorTest));
        pagorek.GetComponent<MeshRenderer>().materials = new[] { new Material(null), new Material(null) };
        pagorek.GetComponent<ColorTest>().Rodzaj = 1;
        ColorTest mgla = Make("Mgla", tlo, typeof(SpriteRenderer), typeof(ColorTest)).GetComponent<ColorTest>();
        mgla.SpriteR = mgla.GetComponent<SpriteRenderer>();

        cien cn = Make("Cien", tlo, typeof(cien), typeof(tk2dSprite)).GetComponent<cien>();
        cn.trans = cn.transform;
        cn.kolor = cn.GetComponent<tk2dSprite>();
    }

    // ---- intro ----

    /// <summary>
    /// The thief cut-scene on the first chunk (Pierwszy): a horse cart (Kon, Car_) carrying the thief (Wrog),
    /// who walks to the tower's window (Teren.Okno), comes back with the treasure and rides away. Its
    /// RunKonThief is off, so a start plays it only when asked (`send RunKonThief enabled true`).
    /// </summary>
    static void BuildIntro()
    {
        Teren first = null;
        foreach (Teren t in EngineLoop.Live<Teren>()) if (t.Pierwszy) first = t;
        if (first == null) return;
        // World x, behind the player's spawn point (x 0): the tower's door -200, the cart and the treasure
        // -150, where the horse stops -120.
        float x0 = first.transform.position.x;
        if (first.Okno == null) first.Okno = At("OknoWiezy", first.transform, -200 - x0, 0);

        Transform woz = At("WozThief", first.transform, -150 - x0, 0);
        woz.localPosition += new Vector3(0, 10, 0);

        GameObject kon = Make("KonThief", woz, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Kon), typeof(Car_));
        kon.GetComponent<Rigidbody2D>().gravityScale = 0;
        kon.GetComponent<BoxCollider2D>().size = new Vector2(40, 20);
        Kon konSkr = kon.GetComponent<Kon>();
        konSkr.SprajtRend = kon.GetComponent<SpriteRenderer>();
        konSkr.Anim = Make("KonAnim", kon.transform, typeof(Animator)).GetComponent<Animator>();
        konSkr.PodlozeMAska = 1 << GroundLayer;
        Car_ car = kon.GetComponent<Car_>();
        car.KonSkr = konSkr;
        car.PrelSkr = Make("Prel", kon.transform, typeof(Prel)).GetComponent<Prel>();
        car.PartKont = kon.transform;

        // The thief hides in the cart (kinematic) until the cut-scene sets him down, and comes back to ride
        // on KontRyc. Hidden, he stays asleep: an idle cut-scene leaves runs alone.
        Transform kontRyc = Make("KontRyc", kon.transform).transform;
        GameObject schowek = Make("Schowek", kon.transform);
        schowek.SetActive(false);
        GameObject zlodziej = Make("Zlodziej", schowek.transform, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Wrog));
        zlodziej.GetComponent<Rigidbody2D>().isKinematic = true;
        zlodziej.GetComponent<Rigidbody2D>().gravityScale = 0;
        Wrog thief = zlodziej.GetComponent<Wrog>();
        thief.trans = zlodziej.transform;
        thief.Anim = Make("ZlodziejAnim", zlodziej.transform, typeof(Animator)).GetComponent<Animator>();
        thief.Trzymak = Make("Trzymak", zlodziej.transform).transform;
        thief.WykrSkr = Make("Wykrywacz", zlodziej.transform, typeof(Wykrywacz)).GetComponent<Wykrywacz>();
        thief.WykrSkr.WrogSkr = thief;

        RunKonThief run = Make("RunKonThief", woz, typeof(RunKonThief)).GetComponent<RunKonThief>();
        run.enabled = false;
        run.KonSkr = konSkr;
        run.CarSkr = car;
        run.WrogThief = thief;
        run.KontRyc = kontRyc;
        run.KonecThief = At("KonecThief", woz, 30, 0);
        run.KontSkarb = Make("KontSkarb", woz).transform;
        run.KontSkarb.gameObject.SetActive(false);
        run.KontSkarbR = Make("KontSkarbR", thief.transform).transform;
        run.KontSkarbR.gameObject.SetActive(false);
        run.DoorOpen = Make("DoorOpen", first.Okno);
        run.DoorOpen.SetActive(false);
        run.PartHeart = Make("PartHeart", first.PriincesKont != null ? first.PriincesKont : first.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        run.Smiechy = Klipy("Smiech", 3);
    }
}
