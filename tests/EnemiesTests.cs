/*
 * Plays whole runs from the start screen and checks how the game reacts to enemies, hazards,
 * bosses, pause, tutorial, death and revive. StartRun boots and starts a run. Spawn takes prefabs
 * from pool P. Dragon and Ahead place things relative to the current Kulka. Until and Ram advance
 * frames one at a time until a condition holds. Tests then read counters and lists on Master,
 * PlayerManager and DataCR, and every test ends by requiring EngineLoop.Errors to be empty.
 */
using System;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Enemies, the prince, bosses and levels, pause, tutorial and revive, through the start's scene.
/// Enemies come from pool P as Teren.Spamowanie spawns them, placed near the dragon.
/// </summary>
public class EnemiesTests : EngineTest
{
    /// <summary>
    /// Tutorial must be true before the click. With it false, the first run loads W0_T_0 and W0_T_1
    /// and pauses on TutWindow, as the tutorial test shows. LevelExp decides which enemy families
    /// chunks send: compare the level 6 and level 1 chunk tests.
    /// </summary>
    static void StartRun(int level = 1)
    {
        Boot();
        DataCR.instance.Tutorial = true;
        DataCR.instance.LevelExp = level;
        Do("click btnStart", "wait 1.5");
    }

    /// <summary>
    /// Spawning through pool P means a despawned instance can come back from this same call.
    /// Several tests check that with Assert.Same.
    /// </summary>
    static Transform Spawn(string path, Vector3 at)
    {
        Transform prefab = Resources.Load(path, typeof(Transform)) as Transform;
        return PoolManager.Pools["P"].Spawn(prefab, at, Quaternion.identity);
    }

    /// <summary>
    /// Reads Kulka.instance on every call, so after a revive it follows the new dragon rather than
    /// the dead one.
    /// </summary>
    static Vector3 Dragon { get { return Kulka.instance.transform.position; } }

    static Vector3 Ahead(float dx) { return Dragon + new Vector3(dx, 0, 0); }

    /// <summary>Runs frames until the condition holds (false after that many seconds).</summary>
    static bool Until(Func<bool> condition, float seconds)
    {
        // seconds * 60 assumes 60 frames a second, so 2 s gives 120 frames. The condition is
        // checked before each frame and once more after the last one, so a condition already true
        // costs no frame.
        for (int f = 0; f < seconds * 60; f++)
        {
            if (condition()) return true;
            EngineLoop.Frame();
        }
        return condition();
    }

    /// <summary>Keeps a body just ahead of the dragon's head until the condition holds.</summary>
    static bool Ram(Transform body, Func<bool> condition, float seconds, float dy = -10)
    {
        for (int f = 0; f < seconds * 60; f++)
        {
            if (condition()) return true;
            // Each frame the body is moved 10 ahead of the dragon and dy below it, so it keeps
            // meeting the dragon while the dragon runs on. The move is skipped once the body is
            // inactive, for example after it is despawned.
            if (body.gameObject.activeInHierarchy) body.position = new Vector3(Dragon.x + 10, Dragon.y + dy, 0);
            EngineLoop.Frame();
        }
        return condition();
    }

    /// <summary>A blast from pool P as the power-ups spawn it (Bobma grows it from BTime and BSkala).</summary>
    static void Blast(string path, Vector3 at)
    {
        // These are set before Spawn so they are already in place when the new blast reads them.
        Master.instance.BTime = 1f;
        Master.instance.BSkala = 600f;
        Spawn(path, at);
    }

    /// <summary>A small trigger of that layer, tag and name, such as the game's blasts and thrown pieces.</summary>
    static GameObject Piece(string name, int layer, string tag)
    {
        // A radius-4 trigger circle whose layer and tag decide what reacts to it. The rider test
        // uses layer 24 tagged Player; the ship test uses layer 22 untagged.
        GameObject p = new GameObject(name, typeof(CircleCollider2D));
        p.layer = layer;
        p.tag = tag;
        p.GetComponent<CircleCollider2D>().isTrigger = true;
        p.GetComponent<CircleCollider2D>().radius = 4f;
        return p;
    }

    static bool Named(Component c, string prefab)
    {
        string n = c.gameObject.name;
        // True for the prefab name followed by a digit. For "Rycerz", "Rycerz1" matches but
        // "RycerzSpartan1" does not, because 'S' is not a digit. A bare "Rycerz" fails the length
        // check.
        return n.Length > prefab.Length && n.StartsWith(prefab) && char.IsDigit(n[prefab.Length]);
    }

    [Fact]
    public void FootSoldiersBirdsAndSheepDieOnTheDragonWithScoreAndCombo()
    {
        StartRun();
        int kombo = Master.instance.IleMamDoOgnia;
        // Enemies spawned by the test are not listed automatically, so the soldier is added to
        // Wrogowie by hand. That makes its removal on death checkable.
        Transform rycerz = Spawn("Prefab/Rycerz", Ahead(50));
        Master.instance.Wrogowie.Add(rycerz);
        Assert.True(Until(() => !rycerz.gameObject.activeSelf, 2));
        Assert.DoesNotContain(Master.instance.Wrogowie, t => ReferenceEquals(t, rycerz));
        Assert.Equal(kombo + 1, Master.instance.IleMamDoOgnia);
        // 5 coins for one soldier. The EnemyDeth check then requires at least one dead body to
        // have been thrown upward.
        Assert.Equal(5, Master.instance.KasaAmount);
        Assert.Contains(EngineLoop.Live<EnemyDeth>(), d => d.GetComponent<Rigidbody2D>().velocity.y > 0);

        Do("wait 1.2");
        Transform ptak = Spawn("Prefab/Ptak", Ahead(50));
        Assert.True(Until(() => !ptak.gameObject.activeSelf, 2));
        Assert.Equal(kombo + 2, Master.instance.IleMamDoOgnia);

        Transform owca = Spawn("Prefab/Owca", Ahead(50));
        Assert.True(Until(() => !owca.gameObject.activeSelf, 2));
        // Sheep are counted in ileOwiec. The combo is only checked for the soldier and the bird.
        Assert.Equal(1, Master.instance.ileOwiec);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ASoldierAheadSeesTheDragonAndThrowsHisSpear()
    {
        StartRun();
        Transform rycerz = Spawn("Prefab/Rycerz", new Vector3(Dragon.x + 300, 12, 0));
        Wrog w = rycerz.GetComponent<Wrog>();
        // StateId is 0 at spawn, 300 ahead of the dragon. It is 3 once a Wlucznia exists, and
        // Single then requires exactly one.
        Assert.Equal(0, w.StateId);
        Assert.True(Until(() => EngineLoop.Live<Wlucznia>().Any(), 4));
        Assert.Equal(3, w.StateId);
        Wlucznia spear = EngineLoop.Live<Wlucznia>().Single();
        // Negative x velocity means the spear flies back toward the dragon, which is behind the
        // soldier. The hidden Trzymak shows the soldier no longer holds it.
        Assert.True(spear.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.False(w.Trzymak.gameObject.activeSelf);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ShotsThatHitTheDragonCostLife()
    {
        StartRun();
        float life = PlayerManager.instance.Life;
        Spawn("Prefab/Wlucznia", Dragon);
        Do("wait 0.1");
        // The spear costs 0.5 and leaves a WluczniaWbita child on the dragon. The PociskArm below
        // costs another 0.5, giving life - 1 in all, and is itself deactivated.
        Assert.Equal(life - 0.5f, PlayerManager.instance.Life);
        Assert.Contains(Kulka.instance.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("WluczniaWbita"));

        Transform kula = Spawn("Prefab/PociskArm", Dragon);
        Do("wait 0.1");
        Assert.Equal(life - 1f, PlayerManager.instance.Life);
        Assert.False(kula.gameObject.activeSelf);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ARiderTakesTwoSwordHitsShowingItsHealthBarThenFalls()
    {
        StartRun();
        Transform kon = Spawn("Prefab/KonRyc1", Ahead(20));
        Master.instance.WrogNaKoniu.Add(kon);
        Car_ car = kon.GetComponentsInChildren<Car_>()[0];
        // The first Ram stops at the first lost life. The health bar PrelSkr is then shown while
        // the rider still stands. The second Ram runs until the whole rider is gone.
        Assert.True(Ram(car.transform, () => car.Life < car.LifeSetup, 2));
        Assert.True(car.PrelSkr.gameObject.activeSelf);
        Assert.True(kon.gameObject.activeSelf);
        Assert.True(Ram(car.transform, () => !kon.gameObject.activeSelf, 3));
        Assert.DoesNotContain(Master.instance.WrogNaKoniu, t => ReferenceEquals(t, kon));
        // The rider adds 10 coins to KasaAmount and leaves the WrogNaKoniu list.
        Assert.Equal(10, Master.instance.KasaAmount);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ACartFallsToTheSwordAndTakesItsArcherCrewWithIt()
    {
        StartRun();
        Transform woz = Spawn("Prefab/Woz", Ahead(400));
        Master.instance.Wozy.Add(woz);
        Armia armia = woz.GetComponentsInChildren<Armia>()[0];
        // Copied with ToArray because the fallen cart nulls its WrogSkr slots, which the last
        // asserts check. Without the copy, the crew could no longer be reached to check that it
        // was deactivated.
        Wrog[] crew = armia.WrogSkr.ToArray();
        Assert.Equal(2, crew.Count(w => w != null));
        Do("wait 1");
        int kombo = Master.instance.IleMamDoOgnia;
        // Low enough that the sword reaches the cart but not the archers above it.
        Assert.True(Ram(armia.transform, () => !woz.gameObject.activeSelf, 4, -25));
        Assert.DoesNotContain(Master.instance.Wozy, t => ReferenceEquals(t, woz));
        Assert.All(crew, w => Assert.False(w.gameObject.activeSelf));
        Assert.All(armia.WrogSkr, w => Assert.Null(w));
        Assert.Equal(kombo + 2, Master.instance.IleMamDoOgnia);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void APieceTheDragonKnocksLooseBreaksAChariotAndARopeTakesItsPrinceOff()
    {
        StartRun();
        // A plain run: the dragon runs on by itself, knocking pieces loose from what it breaks;
        // only a layer-24 piece hurts a chariot (Car.OnTriggerEnter2D), and its breaking seats the prince.
        Assert.True(Until(() => Kulka.instance.zebrKsiazeta.Count > 0, 80));

        // Siodelka[0] is the first saddle. The prince must be parented to its Zaczep and recorded
        // as its KsiazeWsiodle.
        KulaOgon saddle = Kulka.instance.Siodelka[0];
        Ksiaze prince = Kulka.instance.zebrKsiazeta[0];
        Assert.True(saddle.Zajete);
        Assert.Same(saddle.Zaczep, prince.transform.parent);
        Assert.Same(prince, saddle.KsiazeWsiodle);

        // The run goes on to a chunk's rope, which takes him off as a checkpoint.
        Assert.True(Until(() => !saddle.Zajete, 20));
        // Once the saddle frees him, his new parent carries a Lina.
        Assert.NotNull(prince.transform.parent.GetComponent<Lina>());
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void BoatsAndThePirateShipBlowUpWhenTheDragonDrillsUnderThem()
    {
        StartRun();
        SceneManager.LoadSceneAsync("W1_T_Z0_L0", LoadSceneMode.Additive);
        Do("wait 0.5");
        Woda woda = EngineLoop.Live<Woda>().Single();
        // Loading W1_T_Z0_L0 additively brings exactly one Woda, and that Woda lists three Ludki.
        Assert.Equal(3, woda.Ludki.Count);
        Do("touch");
        // The boat is moved onto the dragon only after the touch sets PodZiemiaOld within 2 s, the
        // state under which the boats are expected to blow up.
        Assert.True(Until(() => Kulka.instance.PodZiemiaOld, 2));

        Transform boat = woda.Ludki[0];
        boat.position = Dragon;
        Assert.True(Until(() => !boat.gameObject.activeSelf, 1));
        Assert.DoesNotContain(woda.Ludki, t => ReferenceEquals(t, boat));
        Assert.Equal(1, Master.instance.IleStatkow);
        // One boat counts 1 in IleStatkow and 10 coins, and removes that boat from woda.Ludki.
        Assert.Equal(10, Master.instance.KasaAmount);

        Transform ship = Spawn("Prefab/KontStatekPiracki", Ahead(300));
        Master.instance.Wozy.Add(ship);
        StatekCar statek = ship.GetComponentsInChildren<StatekCar>()[0];
        // Only the StatekCar child is moved onto the dragon, but the ship's root is what must
        // deactivate and leave Wozy.
        statek.transform.position = Dragon;
        Assert.True(Until(() => !ship.gameObject.activeSelf, 1));
        Assert.DoesNotContain(Master.instance.Wozy, t => ReferenceEquals(t, ship));
        Assert.Equal(2, Master.instance.IleStatkow);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ChunkSpawnersBringEachFamilyAsTheLevelAllows()
    {
        StartRun(6);
        // Foot soldiers stop at 8 listed; the chunks already loaded have theirs.
        Master.instance.Wrogowie.Clear();
        SceneManager.LoadSceneAsync("W1_T_Z2_L0", LoadSceneMode.Additive);
        Do("wait 2");
        // Each family needs at least one live member named by Named. This keeps RycerzSpartan from
        // counting as Rycerz, and keeps one Pirat number from counting as another.
        foreach (string name in new[] { "Rycerz", "Lucznik", "Tarczownik", "RycerzSpartan", "Pirat1", "Pirat2", "Pirat3" })
            Assert.Contains(EngineLoop.Live<Wrog>(), w => Named(w, name));
        Assert.Contains(Master.instance.WrogNaKoniu, t => Named(t, "KonRyc1"));
        Assert.Contains(Master.instance.WrogNaKoniu, t => Named(t, "KonSlon"));
        Assert.Contains(Master.instance.Wozy, t => Named(t, "Woz") || Named(t, "WozNuke"));
        Assert.Contains(Master.instance.Wozy, t => Named(t, "WozLucz"));
        Assert.Contains(EngineLoop.Live<Car>(), c => Named(c, "Car_1"));
        Assert.Contains(EngineLoop.Live<Ptak>(), p => Named(p, "Ptak"));
        Assert.Contains(EngineLoop.Live<owcaSound>(), o => Named(o, "Owca"));
        foreach (string name in new[] { "Ludka_Arm0", "Ludka_Lucz_0", "Ludka_ArmPir" })
            Assert.Contains(EngineLoop.Live<Ludka>(), l => Named(l, name));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void AtTheFirstLevelAChunkSendsNoArchersRidersNorBirds()
    {
        StartRun(1);
        SceneManager.LoadSceneAsync("W1_T_Z2_L0", LoadSceneMode.Additive);
        Do("wait 2");
        Assert.Contains(Master.instance.Wozy, t => Named(t, "Woz") || Named(t, "WozNuke"));
        // At level 1 nothing is listed as a foot soldier or rider and no Ptak lives. Ludka_0
        // stands in place of the Ludka_Arm0, Ludka_Lucz_0 and Ludka_ArmPir seen at level 6.
        Assert.Empty(Master.instance.Wrogowie);
        Assert.Empty(Master.instance.WrogNaKoniu);
        Assert.Empty(EngineLoop.Live<Ptak>());
        Assert.Contains(EngineLoop.Live<Ludka>(), l => Named(l, "Ludka_0"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void AtTheLevelsDistanceTheCastleOpensTheBossFightWhoseLastBossRaisesTheLevel()
    {
        Boot();
        DataCR.instance.Tutorial = true;
        Do("click btnStart");
        Master m = Master.instance;
        // Puts the run 50 short of the distance JakiDystansSetup gives for the current level, so
        // the castle arrives within the 6 s allowed.
        m.TempPokonDyst = PlayerManager.instance.JakiDystansSetup(m.TempLewelExp) - 50;
        Assert.True(Until(() => m.JestBossFight, 6));
        Teren castle = EngineLoop.Live<Teren>().Single(t => t.BossFight);
        Assert.Equal("Zamek(Clone)", castle.name);
        Assert.False(castle.WykrBaza.activeSelf);
        // The board shows Teksty 54 and 55 and shakes. The base chunk, a W0_Baza_ scene, follows
        // within 3 s.
        Assert.Equal(ObiektyManager.instance.Teksty[54], m.TabliceSkr.Napis1);
        Assert.Equal(ObiektyManager.instance.Teksty[55], m.TabliceSkr.Napis2);
        Assert.True(m.TabliceSkr.Shake);
        Car_ boss = EngineLoop.Live<Car_>().Single(c => c.Boss);
        Assert.Equal(1, m.IloscBosowNaScenie);
        Assert.True(Until(() => m.TerenyNazwaSceny.Any(n => n.StartsWith("W0_Baza_")), 3));

        Assert.True(Ram(boss.transform, () => !boss.gameObject.activeInHierarchy, 8));
        // Beating the only boss raises TempLewelExp to 2, ends BossFight and records level 1 in
        // ListZdobLewExp. The camera then follows CelKam.
        Assert.Equal(2, m.TempLewelExp);
        Assert.False(m.BossFight);
        Assert.Equal(new[] { 1 }, m.ListZdobLewExp);
        Assert.Same(m.CelKam, Camera_T.instance.target);
        // The board text is Teksty[5] followed by the new level number, here "2".
        Assert.True(Until(() => m.TabliceSkr.Napis1 == ObiektyManager.instance.Teksty[5] + "2", 4));

        Do("send Master WyjscieZGry", "wait 0.5");
        // Booting again reads LevelExp back, so the raised level must have been saved when the run
        // was quit.
        Boot();
        Assert.Equal(2, DataCR.instance.LevelExp);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void EscapePausesTheRunAndResumesIt()
    {
        StartRun();
        Master m = Master.instance;
        Do("key Escape");
        Assert.True(m.Pauza);
        // The pause sets timeScale to 0.0001 rather than 0. Over the 1 s wait, the dragon's x must
        // still not change at one decimal place.
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal("PauzaWindow(Clone)", m.PauzaWindow.name);
        Assert.False(m.intManagerSkr.ButtonPauza.gameObject.activeSelf);
        float x = Dragon.x;
        Do("wait 1");
        Assert.Equal(x, Dragon.x, 1);

        Do("key Escape");
        Assert.False(m.Pauza);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.True(m.PauzaWindow == null);
        Assert.True(m.intManagerSkr.ButtonPauza.gameObject.activeSelf);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void QuittingFromThePauseEndsTheRunOnTheEndScreen()
    {
        StartRun();
        Do("key Escape", "send Master WyjscieZGry");
        Master m = Master.instance;
        // Podstrona 6 is the end screen, which the countdown test also reaches.
        Assert.Equal(6, m.intManagerSkr.Podstrona);
        Assert.False(m.GameOn);
        Assert.False(Kulka.instance.gameObject.activeSelf);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void TheFirstRunLoadsTheTutorialChunksAndWindowAndTheNextSkipsThem()
    {
        Boot();
        Master m = Master.instance;
        Assert.False(DataCR.instance.Tutorial);
        Do("click btnStart");
        Assert.True(Until(() => m.TerenyNazwaSceny.Count >= 2, 2));
        // The first two chunks loaded must be the tutorial ones, in this order.
        Assert.Equal(new[] { "W0_T_0", "W0_T_1" }, m.TerenyNazwaSceny.Take(2));
        Assert.True(Until(() => m.Pauza, 4));
        Assert.Equal("TutWindow(Clone)", m.PauzaWindow.name);
        Assert.True(DataCR.instance.Tutorial);
        // Unlike the Escape pause, the tutorial pause leaves audio running.
        Assert.False(AudioListener.pause);

        Do("send Master Pauza false", "send Master WyjscieZGry", "wait 0.5");
        Boot();
        // The Tutorial flag set by the first run survives a reboot. The next run then starts on a
        // W0_L_ chunk and is not paused after 3.5 s.
        Assert.True(DataCR.instance.Tutorial);
        Do("click btnStart");
        Assert.True(Until(() => Master.instance.TerenyNazwaSceny.Count >= 1, 2));
        Assert.StartsWith("W0_L_", Master.instance.TerenyNazwaSceny[0]);
        Do("wait 3.5");
        Assert.False(Master.instance.Pauza);
        Assert.Empty(EngineLoop.Errors);
    }

    static Kulka Die()
    {
        Kulka dead = Kulka.instance;
        // Setting Life to 0 kills the dragon, and the revive button must appear within 1 s. The
        // dead Kulka is returned so callers can detect a respawn when Kulka.instance changes.
        PlayerManager.instance.Life = 0;
        Assert.True(Until(() => Launcher.Find("ReviveBtn(Clone)") != null, 1));
        return dead;
    }

    [Fact]
    public void AReviveFor500CoinsRespawnsTheDragonWithFullLife()
    {
        StartRun();
        DataCR.instance.TotalCoin = 600;
        Kulka dead = Die();
        Assert.NotNull(Launcher.Find("ReviveBtnForAds(Clone)"));
        Do("click ReviveBtn(Clone)");
        // 600 - 500 = 100. The label and the saved value after a reboot must agree.
        Assert.Equal(100, DataCR.instance.TotalCoin);
        Assert.Equal("100", PlayerManager.instance.TotalCoinLabel.text);
        Assert.True(Until(() => Kulka.instance != dead, 1));
        Assert.Equal(PlayerManager.instance.StartLife, PlayerManager.instance.Life);
        Assert.Same(Kulka.instance.transform, Master.instance.Player);
        // After the respawn, Master.Player is the new dragon, Podstrona is 7 and the revive button
        // is gone.
        Assert.Equal(7, Master.instance.intManagerSkr.Podstrona);
        Assert.Null(Launcher.Find("ReviveBtn(Clone)"));
        Boot();
        Assert.Equal(100, DataCR.instance.TotalCoin);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void WithTooFewCoinsTheReviveOpensTheOutOfMoneyWindow()
    {
        StartRun();
        // 499 is one coin short of the 500 a revive costs. The coins stay untouched, the
        // out-of-money window opens, the run stays paused and no new dragon appears.
        DataCR.instance.TotalCoin = 499;
        Kulka dead = Die();
        Do("click ReviveBtn(Clone)");
        Assert.Equal(499, DataCR.instance.TotalCoin);
        Assert.Equal("WindBrakKasy__(Clone)", Master.instance.OknoSkr.OknoTemp.name);
        Assert.True(Master.instance.Pauza);
        Assert.Same(dead, Kulka.instance);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void TheAdButtonPlaysTheAdAndRevives()
    {
        StartRun();
        Kulka dead = Die();
        Do("click ReviveBtnForAds(Clone)");
        Assert.True(Until(() => Kulka.instance != dead, 1.5f));
        Assert.Equal(PlayerManager.instance.StartLife, PlayerManager.instance.Life);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void WithNoChoiceTheCountdownEndsOnTheEndScreen()
    {
        StartRun();
        Die();
        // Choosing nothing lets the countdown reach the end screen within 5 s and removes both
        // revive buttons.
        Assert.True(Until(() => Master.instance.intManagerSkr.Podstrona == 6, 5));
        Assert.Null(Launcher.Find("ReviveBtn(Clone)"));
        Assert.Null(Launcher.Find("ReviveBtnForAds(Clone)"));
        Assert.False(Master.instance.GameOn);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ABossCarThatDrivesPastTheEndStillEndsTheBossFight()
    {
        StartRun();
        Master m = Master.instance;
        // A boss carriage (as the Inspector marks one) past the end of the loaded ground.
        (Resources.Load("Prefab/Car_1", typeof(Car)) as Car).Boss = true;
        Spawn("Prefab/Car_1", m.PozKoniec + new Vector3(10, 0, 0));
        Assert.Equal(1, m.IloscBosowNaScenie);
        Assert.True(Until(() => !EngineLoop.Live<Car>().Any(c => c.Boss && c.gameObject.activeSelf), 1));
        Assert.Equal(0, m.IloscBosowNaScenie);
        // Although the boss was never beaten, its leaving drops the count to 0 and still records
        // level 1 in ListZdobLewExp.
        Assert.Equal(new[] { 1 }, m.ListZdobLewExp);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void APlayerPieceHitsARiderOnceAndAReusedRiderHidesItsHealthBarAgain()
    {
        StartRun();
        Transform kon = Spawn("Prefab/KonRyc1", Ahead(1500));
        Car_ car = kon.GetComponentsInChildren<Car_>()[0];
        GameObject piece = Piece("1", 24, "Player");
        piece.transform.position = car.transform.position + new Vector3(0, 15, 0);
        Do("wait 0.1");
        // The piece overlaps the rider for 0.1 s, several frames, yet costs exactly one life.
        Assert.Equal(car.LifeSetup - 1, car.Life);
        Assert.True(car.PrelSkr.gameObject.activeSelf);

        // Gone from the screen (Run_ despawns it) while its bar counts down, then reused and hit again.
        piece.transform.position = new Vector3(0, -1000, 0);
        // Despawned while the bar from the first hit is still showing. The respawn must hand back
        // the same instance.
        PoolManager.Pools["P"].Despawn(kon);
        Assert.Same(kon, Spawn("Prefab/KonRyc1", Ahead(1500)));
        piece.transform.position = car.transform.position + new Vector3(0, 15, 0);
        Do("wait 0.1");
        Assert.True(car.PrelSkr.gameObject.activeSelf);
        piece.transform.position = new Vector3(0, -1000, 0);
        // After the second hit, the reused rider's bar must hide on its own within 15 s.
        Assert.True(Until(() => !car.PrelSkr.gameObject.activeSelf, 15));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void EnemiesFrozenByTheIceBlastComeBackFromThePoolThawed()
    {
        StartRun();
        GameObject soldier = Resources.Load("Prefab/Rycerz", typeof(GameObject)) as GameObject;
        // Set on the prefab so spawned soldiers carry a Zabijak. The freeze must hide it and a
        // respawn must show it again.
        soldier.GetComponent<Wrog>().Zabijak = Scenes.Part("Zabijak", soldier).transform;
        Transform kon = Spawn("Prefab/KonRyc1", Ahead(150));
        Rycerz r = kon.GetComponentsInChildren<Rycerz>()[0];
        Transform rycerz = Spawn("Prefab/Rycerz", Ahead(150));
        Wrog w = rycerz.GetComponent<Wrog>();
        Blast("Prefab/BombaFroz", Ahead(150));
        Assert.True(Until(() => w.Zamrozony && r.CarSkr.FrozenBool, 1));
        Assert.False(r.Anim.enabled);
        Assert.False(w.Zabijak.gameObject.activeSelf);

        // The rider leaves the screen (Run_ despawns it) and the soldier falls to the dragon, both still frozen.
        PoolManager.Pools["P"].Despawn(kon);
        // The frozen soldier must still die on the dragon within 2 s.
        Assert.True(Ram(rycerz, () => !rycerz.gameObject.activeSelf, 2));
        Assert.Same(kon, Spawn("Prefab/KonRyc1", Ahead(400)));
        Assert.Same(rycerz, Spawn("Prefab/Rycerz", Ahead(400)));
        // Both come back from the pool thawed: the rider's Anim is re-enabled and the soldier's
        // Zabijak is visible again.
        Assert.True(r.Anim.enabled);
        Assert.True(w.Zabijak.gameObject.activeSelf);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void APirateShipsFifthHitByABlastBlowsItUpOnce()
    {
        StartRun();
        Transform ship = Spawn("Prefab/KontStatekPiracki", Ahead(600));
        Master.instance.Wozy.Add(ship);
        StatekCar statek = ship.GetComponentsInChildren<StatekCar>()[0];
        // Four hits of 4 from a plain (untagged) layer-22 blast, each after the 0.8 s of immunity.
        GameObject wybuch = Piece("Wybuch", 22, "Untagged");
        for (int i = 0; i < 4; i++)
        {
            wybuch.transform.position = statek.transform.position;
            Do("wait 0.1");
            wybuch.transform.position = new Vector3(0, -1000, 0);
            Do("wait 0.8");
        }
        // Four hits leave the ship standing. The blast below is the fifth hit, and IleStatkow of 1
        // shows the ship was counted once.
        Assert.True(ship.gameObject.activeSelf);
        Blast("Prefab/Bomba", statek.transform.position);
        Assert.True(Until(() => !ship.gameObject.activeSelf, 1));
        Assert.Equal(1, Master.instance.IleStatkow);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void SmallLavaBurnsEachTimeThePoolReusesItEvenAfterItWasFrozen()
    {
        StartRun();
        float life = PlayerManager.instance.Life;
        Transform kuka = Spawn("Prefab/LawaKuka", Ahead(400));
        Blast("Prefab/BombaFroz", Ahead(400));
        // Waits for the freeze to move the lava to layer 8 before despawning it.
        Assert.True(Until(() => kuka.gameObject.layer == 8, 1));
        PoolManager.Pools["P"].Despawn(kuka);

        // Reused twice under the dragon: it burns each time, for Moc twice (1 in all).
        for (int i = 1; i <= 2; i++)
        {
            Assert.Same(kuka, Spawn("Prefab/LawaKuka", Dragon));
            Do("wait 0.1");
            // The loss is 1 after the first reuse and 2 after the second, so the earlier freeze
            // does not stop the reused lava from burning.
            Assert.Equal(life - i, PlayerManager.instance.Life);
            PoolManager.Pools["P"].Despawn(kuka);
        }
        Assert.Empty(EngineLoop.Errors);
    }
}
