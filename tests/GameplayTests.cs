/*
 * Drives whole runs frame by frame and checks what the player meets in the loaded chunks. Each
 * test boots through StartRun or StartTutorialRun and then waits for a state with Until rather
 * than for fixed times, because the chunks are placed by the game and not by the test. PickUpAhead
 * and BirdAhead place pick-ups and birds where the moving player will reach them, and Spawned and
 * Made count pool P's copies to tell a new spawn from a reused one. Master, Kulka, PlayerManager
 * and the camera are read through their static instances, which change when the player is swapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Coins, combos, power-ups, destruction, slow motion and the camera, run through the start's scene:
/// the first chunk holds a coin group where the player comes up from its first dive, every loaded
/// chunk a coin group, a fence, a tree, a barrel and static pick-ups, and three rocks in a level-1
/// run's chunks (StartRun) or two houses, a rock and a cottage in the tutorial's (StartTutorialRun).
/// </summary>
public class GameplayTests : EngineTest
{
    // ---- helpers ----

    /// <summary>Boots, skips the tutorial and starts a run.</summary>
    static void StartRun()
    {
        Boot();
        // Setting Tutorial before the click makes the run start in a level-1 chunk instead of the
        // tutorial chunks.
        DataCR.instance.Tutorial = true;
        Do("wait 1", "click btnStart");
    }

    /// <summary>Boots a fresh save and starts a run through the tutorial chunks, past the tutorial window.</summary>
    static void StartTutorialRun()
    {
        Boot();
        Do("wait 1", "click btnStart");
        // The tutorial window pauses the game, so clearing Pauza is what lets the run go on.
        Assert.True(Until(() => Master.instance.Pauza, 5));
        Master.instance.Pauza = false;
    }

    /// <summary>Runs frames until the condition holds or the time is up; returns the condition.</summary>
    static bool Until(Func<bool> condition, float seconds)
    {
        // Checks every 0.05 s of game time: one second gives 20 checks, plus a last one after the
        // loop.
        for (float t = 0; t < seconds; t += 0.05f)
        {
            if (condition()) return true;
            Do("wait 0.05");
        }
        return condition();
    }

    /// <summary>A descendant by name, active or not.</summary>
    static Transform Child(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform c = parent.GetChild(i);
            if (c.name == name) return c;
            // Depth first: a child's whole subtree is searched before its next sibling, so a
            // deeper match may be found before a shallower one.
            Transform found = Child(c, name);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>The first chunk loaded after the start one (world x 400..1200): W0_T_0 in the tutorial run.</summary>
    static Transform Chunk1() { return Master.instance.Tereny[1].transform; }

    static List<T> Live<T>() { return EngineLoop.Live<T>().ToList(); }

    /// <summary>Active copies in pool P of the prefab of that name.</summary>
    static int Spawned(string prefix) { return Live<Transform>().Count(t => t.name.StartsWith(prefix) && t.parent != null && t.parent.name == "Pool_P(Clone)"); }

    /// <summary>Copies pool P has ever made of the prefab of that name, active or not.</summary>
    static int Made(string prefix)
    {
        Transform pool = Master.instance.PoolP.transform;
        int n = 0;
        // Inactive children are counted too, so this number only grows when the pool makes a new
        // copy.
        for (int i = 0; i < pool.childCount; i++) if (pool.GetChild(i).name.StartsWith(prefix)) n++;
        return n;
    }

    /// <summary>
    /// A pick-up set down ahead of the player, as PowerUpSpamSt places its static ones: where the
    /// player will be when its collider wakes (0.5 s after the spawn).
    /// </summary>
    static PowerUp PickUpAhead(int kind)
    {
        // At 200 units/s this puts the pick-up 130 units ahead: 100 for the half second before its
        // collider wakes, plus a 30 margin.
        float ahead = Kulka.instance.Rig.velocity.x * 0.5f + 30f;
        Transform t = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.Bonusss, Kulka.instance.trans.position + new Vector3(ahead, 0, 0), Quaternion.identity);
        PowerUp pu = t.GetComponent<PowerUp>();
        // Registered by hand, as the game's spawners do, so tests can read it from Master.PowerUpy
        // and the game can remove it on pick-up.
        Master.instance.PowerUpy.Add(pu);
        pu.Statyczny = true;
        // Kind and static flag are set in the same frame as the spawn, well before the collider
        // wakes.
        pu.Rodzaj = kind;
        return pu;
    }

    /// <summary>A bird (layer 31): the player eats it, which is a kill.</summary>
    static Transform BirdPrefab()
    {
        GameObject p = Scenes.Prefab("Ptak", typeof(Ptak), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Animation));
        p.layer = 31;
        // No gravity, so the bird stays at the height it was spawned at until the player reaches
        // it.
        p.GetComponent<Rigidbody2D>().gravityScale = 0;
        p.GetComponent<CircleCollider2D>().isTrigger = true;
        p.GetComponent<CircleCollider2D>().radius = 10;
        Ptak b = p.GetComponent<Ptak>();
        b.AnimPtak = p.GetComponent<Animation>();
        b.AnimLudek = Scenes.Part("Ludek", p, typeof(Animation)).GetComponent<Animation>();
        b.Wykrywacz = Scenes.Part("Wykrywacz", p).transform;
        b.Lufa = Scenes.Part("Lufa", p).transform;
        // A mask that holds layer 8 only.
        b.GroundLayer = 1 << 8;
        b.DlugoscMin = 5;
        b.DlugoscMax = 30;
        return p.transform;
    }

    static void BirdAhead(Transform prefab, float ahead)
    {
        // All birds are set at height 14, which the player passes through while it skims the
        // ground.
        PoolManager.Pools["P"].Spawn(prefab, new Vector3(Kulka.instance.trans.position.x + ahead, 14, 0), Quaternion.identity);
    }

    /// <summary>Waits until the player skims the ground past the first dive.</summary>
    static void Skimming() { Assert.True(Until(() => Kulka.instance != null && Kulka.instance.trans.position.x > 450, 8)); }

    // ---- coins ----

    [Fact]
    public void CoinsOfAGroupFlyToThePlayerAndTheWholeGroupPaysAPerfectJumpThroughThePopUp()
    {
        StartRun();
        float pitch = Master.instance.PiczCoin;
        Assert.True(Until(() => PlayerManager.instance.CoinCollected >= 1, 6));
        // Any collected coin must change the coin pitch.
        Assert.NotEqual(pitch, Master.instance.PiczCoin);
        Assert.True(Until(() => Master.instance.IlePrefectJump == 1, 3));
        Assert.True(Until(() => PlayerManager.instance.CoinCollected == 5, 1));
        // The whole group of five was collected, so the pop-up shows +5 and a single JumpBonus
        // exists.
        Assert.Contains(Live<UILabel>(), l => l.name == "BonusText" && l.text == "+5");
        Assert.Equal(1, Live<Transform>().Count(t => t.name.StartsWith("JumpBonus")));
        // The pop-up's Koniec event sends CoinMotio, which pays the five.
        Assert.True(Until(() => PlayerManager.instance.CoinCollected == 10, 2));
        // No Bonus__ is left holding the five, so the payment was not left pending.
        Assert.DoesNotContain(Live<Bonus__>(), b => b.PRzekazKase == 5);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void WithTheMagnetOnAWholeGroupGivesNoPerfectJump()
    {
        StartRun();
        Assert.True(Until(() => ZbieraczMonet.instance != null, 2));
        // Widens the coin collector as the magnet test shows: radius 150, as the magnet pick-up
        // gives.
        ZbieraczMonet.instance.Powieksz(150, 10);
        CoinKont kont = Master.instance.Tereny[0].GetComponentsInChildren<CoinKont>()[0];
        Assert.True(Until(() => kont.GetComponentsInChildren<CoinSet>().Length == 0, 6));
        Do("wait 0.5");
        // The group counts all five coins as taken, yet a group drawn in by the magnet must not
        // count as a perfect jump.
        Assert.Equal(5, kont.Ile);
        Assert.Equal(0, Master.instance.IlePrefectJump);
        Assert.True(PlayerManager.instance.CoinCollected >= 5);
    }

    [Fact]
    public void TheGoldBlastDropsCoinPacksForWhatItReachesAndEachPackPaysPodajMonety()
    {
        StartTutorialRun();
        // Past the chunk's coin group (whose coins set PodajMonety to 1), before its fence.
        Assert.True(Until(() => Kulka.instance != null && Kulka.instance.trans.position.x > 560, 8));
        // Raised to 100 so the packs, which the title says pay PodajMonety each, stand out from
        // single coins in the 300 checked below.
        Master.instance.PodajMonety = 100;
        int before = PlayerManager.instance.CoinCollected;
        PickUpAhead(5);
        Assert.True(Until(() => Spawned("BombaGold") == 1, 4));
        // Layer 22, the layer the barrel test uses for a blast.
        Assert.Equal(22, Live<Bobma>().Single().gameObject.layer);
        // The tree's pack and the house's (the player has broken the fence by then).
        Assert.True(Until(() => Spawned("Cpack1") > 0 && Spawned("Cpack2") > 0, 4));
        // Waits until every flying coin has landed or been collected, so the total has settled.
        Assert.True(Until(() => Live<CoinPhysics>().Count == 0, 6));
        Assert.True(PlayerManager.instance.CoinCollected - before >= 300);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ACoinPackSpawnedAgainFliesSolidForItsFirstMomentAsANewOneDoes()
    {
        StartRun();
        Skimming();
        Transform prefab = (Transform)Resources.Load("Prefab/Cpack1", typeof(Transform));
        Transform pack = PoolManager.Pools["P"].Spawn(prefab, Kulka.instance.trans.position, Quaternion.identity);
        Assert.False(pack.GetComponent<Collider2D>().isTrigger);
        Assert.True(Until(() => !pack.gameObject.activeSelf, 4));
        // The pool hands back the same instance, so its collider must be made solid again on
        // respawn and not left as a trigger from its last life.
        Assert.Same(pack, PoolManager.Pools["P"].Spawn(prefab, Kulka.instance.trans.position, Quaternion.identity));
        Assert.False(pack.GetComponent<Collider2D>().isTrigger);
        Assert.True(Until(() => pack.GetComponent<Collider2D>().isTrigger, 1));
    }

    // ---- combos ----

    [Fact]
    public void TwoKillsWithinASecondShowTheComboAndTheHundredthKillLightsTheFire()
    {
        StartRun();
        Skimming();
        Transform bird = BirdPrefab();
        // Two kills from 98 reach 100: the first shows 99/100 and the second lights the fire and
        // sets the count back to 0, leaving the label at 99/100.
        Master.instance.IleMamDoOgnia = 98;
        BirdAhead(bird, 100);
        BirdAhead(bird, 140);
        Assert.True(Until(() => Master.instance.ileKombo == 2, 3));
        Assert.Equal("2", Master.instance.KomboLabel.text);
        Assert.True(Master.instance.ObjKomboKill.gameObject.activeSelf);
        Assert.True(Kulka.instance.BoostOn);
        Assert.Equal("99/100", Master.instance.IleMamDoOgniaLabel.text);
        Assert.Equal(0, Master.instance.IleMamDoOgnia);
        Do("wait 0.1");
        // While boosted the player runs at about 400 units/s.
        Assert.InRange(Kulka.instance.Rig.velocity.x, 390f, 410f);
        // The banner goes after its tween; the fire after about 10 s.
        Assert.True(Until(() => !Master.instance.ObjKomboKill.gameObject.activeSelf, 3));
        Assert.True(Until(() => !Kulka.instance.BoostOn, 13));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void KillsMoreThanASecondApartMakeNoCombo()
    {
        StartRun();
        Skimming();
        Transform bird = BirdPrefab();
        // 340 units apart, so the second kill comes more than a second after the first.
        BirdAhead(bird, 60);
        BirdAhead(bird, 400);
        Assert.True(Until(() => Master.instance.ileKombo == 1, 1));
        // Reaching 2 shows both birds were killed, so a combo of 1 means the gap broke it.
        Assert.True(Until(() => Master.instance.IleMamDoOgnia == 2, 4));
        Assert.Equal(1, Master.instance.ileKombo);
        Assert.Equal("", Master.instance.KomboLabel.text);
        Assert.False(Master.instance.ObjKomboKill.gameObject.activeSelf);
    }

    [Fact]
    public void ThreeDestructionsWithinFiveSecondsShowTheBonusAndFiveTheRampage()
    {
        StartRun();
        // Waits up to 16 s because the level-1 chunks' rocks are met at the player's own pace.
        Assert.True(Until(() => Master.instance.ileKomboD == 3, 16));
        Assert.True(Master.instance.BonusDestrNapis.gameObject.activeSelf);
        Assert.Equal("3", Master.instance.DestrNumberLebel.text);
        Assert.False(Master.instance.BonusRevanNapis.gameObject.activeSelf);
        Assert.True(Until(() => !Master.instance.BonusDestrNapis.gameObject.activeSelf, 3));
        // The next chunk's first two rocks make five: the rampage banner, and the count starts again.
        Assert.True(Until(() => Master.instance.BonusRevanNapis.gameObject.activeSelf, 12));
        Assert.Equal("5", Master.instance.DestrNumberLebel.text);
        Assert.Equal(0, Master.instance.ileKomboD);
    }

    // ---- power-ups ----

    [Fact]
    public void AnOwnedSpawnerUpgradeSpawnsItsPowerUpAheadOfThePlayer()
    {
        Boot();
        DataCR.instance.Tutorial = true;
        // Slot 7 owned at level 1 is the spawner whose pick-up is kind 2.
        DataCR.instance.UgradeItems[7] = 1;
        Do("wait 1", "click btnStart", "wait 1");
        // Jumps the run clock forward so the spawner's time comes at once.
        Master.instance.TimeinGame = 40;
        Assert.True(Until(() => Master.instance.PowerUpy.Count == 1, 1));
        PowerUp pu = Master.instance.PowerUpy[0];
        Assert.Equal(2, pu.Rodzaj);
        // Only the pack that matches the kind is shown: Paczki[2] on, Paczki[0] off.
        Assert.True(pu.Paczki[2].activeSelf);
        Assert.False(pu.Paczki[0].activeSelf);
        Assert.True(pu.transform.position.x > Kulka.instance.trans.position.x + 200);
        Do("wait 1");
        // Still one a second later, so the spawner does not place another right away.
        Assert.Single(Master.instance.PowerUpy);
    }

    [Fact]
    public void WithoutUpgradesNoPowerUpAppears()
    {
        StartRun();
        Do("wait 1");
        // The same time skip that spawns a pick-up when the upgrade is owned.
        Master.instance.TimeinGame = 40;
        Do("wait 6");
        Assert.Empty(Master.instance.PowerUpy);
        Assert.Equal(0, Spawned("PowerUp"));
    }

    [Fact]
    public void TheMagnetPickUpWidensTheCollectorForTenSeconds()
    {
        StartRun();
        Skimming();
        PowerUp pu = PickUpAhead(0);
        Assert.True(Until(() => Master.instance.MamMagnez, 4));
        Assert.Equal(150f, ZbieraczMonet.instance.GetComponent<CircleCollider2D>().radius);
        Assert.False(pu.gameObject.activeSelf);
        Assert.Empty(Master.instance.PowerUpy);
        // After nine seconds the magnet must still be on, so it ends only near ten.
        Do("wait 9");
        Assert.True(Master.instance.MamMagnez);
        Assert.True(Until(() => !Master.instance.MamMagnez, 4));
        // The collector goes back to its usual radius of 40.
        Assert.Equal(40f, ZbieraczMonet.instance.GetComponent<CircleCollider2D>().radius);
    }

    [Fact]
    public void ATransformationPickUpSwapsThePlayerAndOdliczSmokTurnsItBack()
    {
        StartRun();
        Skimming();
        ((GameObject)Resources.Load("Prefab/Kulka_2", typeof(GameObject))).GetComponent<OdliczSmok>().JakDlugo = 2;
        Kulka old = Kulka.instance;
        PickUpAhead(2);
        Assert.True(Until(() => Kulka.instance != null && Kulka.instance != old, 4));
        Kulka smok = Kulka.instance;
        // Assert.True with == rather than Assert.Null: Unity's == reports a destroyed object as
        // null while the C# reference is not null.
        Assert.True(old == null);
        Assert.Equal(2, smok.RodzajSmoka);
        Assert.True(smok.JestemPoerUp);
        Assert.Same(smok, Master.instance.PlayerSkr);
        // The swap must also move Master's player reference and the camera's target to the new
        // player.
        Assert.Same(smok.transform, Camera_T.instance.target);
        Assert.True(Until(() => Kulka.instance != smok && Kulka.instance != null, 8));
        Assert.Equal(0, Kulka.instance.RodzajSmoka);
        Assert.Same(Kulka.instance, Master.instance.PlayerSkr);
        Assert.True(smok == null);
        // Turning back leaves no camera zoom behind.
        Assert.Equal(0f, Camera_T.instance.ZoomInG);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ASecondKindTwoPickUpLeavesAKindTwoPlayerAsItIs()
    {
        StartRun();
        Skimming();
        PickUpAhead(2);
        Assert.True(Until(() => Kulka.instance != null && Kulka.instance.RodzajSmoka == 2, 4));
        Kulka smok = Kulka.instance;
        PowerUp second = PickUpAhead(2);
        // Waits until the second pick-up is gone, so it has been taken.
        Assert.True(Until(() => !second.gameObject.activeSelf, 5));
        Do("wait 0.5");
        // The same instance, so a second pick-up of the same kind does not swap the player again.
        Assert.Same(smok, Kulka.instance);
        Assert.Same(smok, Master.instance.PlayerSkr);
    }

    [Fact]
    public void ATransformationPickUpIsTakenOnceWhileItsPrefabLoads()
    {
        StartRun();
        Skimming();
        // Kind 6 turns the player into RodzajSmoka 3.
        PickUpAhead(6);
        Assert.True(Until(() => Kulka.instance != null && Kulka.instance.RodzajSmoka == 3, 4));
        Do("wait 0.1");
        // One burst sound: the pick-up's collider stays off while the prefab loads, so the player
        // still over it does not take it again.
        Assert.Single(AudioManager.instance.Audio4, a => a.GetComponent<AudioSource>().clip != null && a.GetComponent<AudioSource>().clip.name == "ExploIce");
        // Only one player exists, so no second swap was started while the prefab loaded.
        Assert.Single(Live<Kulka>());
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ALifePickUpAddsOneLifeButNoMoreThanStartLife()
    {
        StartRun();
        Skimming();
        // Starts one below the cap so that the first pick-up shows the gain and the second shows
        // the cap.
        PlayerManager.instance.Life = 2;
        PickUpAhead(3);
        Assert.True(Until(() => PlayerManager.instance.Life == 3, 4));
        // A life gain colours the hit particles red.
        Assert.Equal(Color.red, Kulka.instance.PartHit.startColor);
        PowerUp second = PickUpAhead(3);
        Assert.True(Until(() => !second.gameObject.activeSelf, 4));
        // The second pick-up leaves Life at StartLife rather than StartLife + 1.
        Assert.Equal(PlayerManager.instance.StartLife, PlayerManager.instance.Life);
    }

    [Fact]
    public void TheMeteorPickUpRainsFifteenMeteorsAndZoomsOutMeanwhile()
    {
        StartRun();
        Skimming();
        PickUpAhead(4);
        // The zoom-out of 10 lasts while the meteors fall and goes back to 0 after.
        Assert.True(Until(() => Camera_T.instance.ZoomInG == 10, 4));
        Assert.True(Until(() => Spawned("Meteor") == 15, 5));
        // Every meteor starts above the player, so they fall onto its path.
        Assert.All(Live<Transform>().Where(t => t.name.StartsWith("Meteor")), m => Assert.True(m.position.y > Kulka.instance.trans.position.y));
        Assert.True(Until(() => Camera_T.instance.ZoomInG == 0, 4));
    }

    [Fact]
    public void StaticPickUpsAppearOnTheirChanceOnlyWithTheirUpgrade()
    {
        Boot();
        // Slot 4 at level 3 makes the magnet spawners place pick-ups, whose kind stays the default
        // 0.
        DataCR.instance.UgradeItems[4] = 3;
        Scene(() =>
        {
            for (int i = 0; i < 200; i++)
            {
                // 200 spawners of each kind make the chance visible: a quarter of 200 is 50.
                Scenes.Make("Magnes" + i, null, typeof(PowerUpSpamSt));
                Scenes.Make("Zycie" + i, null, typeof(PowerUpSpamSt)).GetComponent<PowerUpSpamSt>().Rodzaj = 3;
            }
        });
        Do("wait 0.1");
        List<PowerUp> placed = Master.instance.PowerUpy;
        // Upgrade 3 against 90: 30/120, a quarter; none for the life, whose upgrade (slot 3) is not owned.
        Assert.InRange(placed.Count, 30, 70);
        // All placed pick-ups are magnets, so none of the 200 life spawners placed anything.
        Assert.All(placed, p => Assert.Equal(0, p.Rodzaj));
        Assert.All(placed, p => Assert.True(p.Statyczny));
    }

    // ---- destruction ----

    [Fact]
    public void TheDragonBreaksFencesTreesHousesRocksCottagesAndBarrels()
    {
        StartTutorialRun();
        // The chunk after the start one must be loaded before its objects can be found.
        Assert.True(Until(() => Master.instance.Tereny.Count > 1, 1));
        Transform chunk = Chunk1();
        // Found by name in the tutorial chunk, met in this order: fence, tree, house, rock,
        // cottage, barrel.
        Transform plot = Child(chunk, "Plot"), choinka = Child(chunk, "Choinka"), dom = Child(chunk, "Dom");
        Transform kamien = Child(chunk, "Kamien"), chata = Child(chunk, "Chata"), beczka = Child(chunk, "Beczka");

        Assert.True(Until(() => !choinka.gameObject.activeSelf, 12));
        // The fence comes before the tree, so it is broken by the time the tree is.
        Assert.False(plot.gameObject.activeSelf);
        Rigidbody2D tree = Live<Rigidbody2D>().Single(r => r.gameObject.name.StartsWith("ChoinkaP"));
        // The broken tree is replaced by a physics piece thrown upward faster than 150.
        Assert.True(tree.velocity.y > 150);

        Assert.True(Until(() => !dom.gameObject.activeSelf, 4));
        // The house breaks into two CzesciD pieces and counts as one destruction, which pays +1.
        Assert.Equal(2, Live<CzesciD>().Count);
        Assert.Equal(1, Master.instance.ileKomboD);
        Assert.Contains(Live<UILabel>(), l => l.name == "BonusText" && l.text == "+1");

        // The speed before the rock, to show the hit slows the player.
        float vx = Kulka.instance.Rig.velocity.x;
        Assert.True(Until(() => !Child(kamien, "Skala").gameObject.activeSelf, 4));
        // The broken rock's collider is turned off so the player passes through, while its physics
        // piece flies forward faster than 100.
        Assert.False(kamien.GetComponent<Collider2D>().enabled);
        Assert.True(Live<Rigidbody2D>().Single(r => r.gameObject.name.StartsWith("KamienFiz")).velocity.x > 100);
        Assert.True(Kulka.instance.Rig.velocity.x < vx);

        Assert.True(Until(() => !Child(chata, "Cala").gameObject.activeSelf, 4));
        Assert.True(Child(chata, "Ruina").gameObject.activeSelf);
        // The cottage shows its ruin in place of the whole one and stops colliding.
        Assert.False(chata.GetComponent<Collider2D>().enabled);

        Assert.True(Until(() => beczka.GetComponent<OnTrigRozw>().Rozwalone, 5));
        Assert.False(Child(beczka, "Cala").gameObject.activeSelf);
        Assert.True(Child(beczka, "Ruina").gameObject.activeSelf);
        // The barrel drops two Deska planks into pool P.
        Assert.Equal(2, Spawned("Deska"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ABrokenBarrelBreaksNoMoreAndABlastSplintersItsPlanks()
    {
        StartRun();
        Assert.True(Until(() => Master.instance.Tereny.Count > 1, 1));
        OnTrigRozw beczka = Child(Chunk1(), "Beczka").GetComponent<OnTrigRozw>();
        Assert.True(Until(() => beczka.Rozwalone, 16));
        Assert.True(Until(() => Spawned("Deska") == 2, 1));
        // A blast (layer 22) over the barrel and its planks: the barrel makes no more planks, the planks splinter.
        Master.instance.BTime = 0.3f;
        Master.instance.BSkala = 1000;
        PoolManager.Pools["P"].Spawn((Transform)Resources.Load("Prefab/Bomba", typeof(Transform)), beczka.transform.position, Quaternion.identity);
        Do("wait 0.4");
        // No plank is left active, yet pool P still holds only the two it made, so the broken
        // barrel made none.
        Assert.Equal(0, Spawned("Deska"));
        Assert.Equal(2, Made("Deska"));
        Assert.False(Child(beczka.transform, "Cala").gameObject.activeSelf);
    }

    // ---- water ----

    [Fact]
    public void ABodyAlreadyInTheWaterWhenItsChunkLoadsIsListedAndSplashes()
    {
        StartRun();
        Skimming();
        // A bone lying where the next chunk's water will be (its local x 100..400, below its top).
        Transform bone = PoolManager.Pools["P"].Spawn((Transform)Resources.Load("Prefab/Kosc1", typeof(Transform)), Master.instance.PozKoniec + new Vector3(250, -50, 0), Quaternion.identity);
        // Loads the water chunk by hand at PozKoniec, the place the next chunk would take.
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("W1_T_Z0_L0", UnityEngine.SceneManagement.LoadSceneMode.Additive);
        Do("wait 0.1");
        Woda woda = Live<Woda>().Single();
        Assert.Contains(bone.GetComponent<Rigidbody2D>(), woda.ListaRig);
        // Plusk copies' names start with Prefab/, so the prefix includes it; exactly one splash
        // for the one bone.
        Assert.Equal(1, Spawned("Prefab/Plusk"));
        Assert.Empty(EngineLoop.Errors);
    }

    // ---- slow motion ----

    [Fact]
    public void TheIcePickUpSlowsTimeAndPhysicsAndBringsThemBack()
    {
        StartRun();
        Skimming();
        PickUpAhead(1);
        Assert.True(Until(() => Time.timeScale < 0.35f, 4));
        // The physics step follows the time scale from its usual 0.02: at 0.3 it is 0.006.
        Assert.Equal(Time.timeScale * 0.02f, Time.fixedDeltaTime, 5);
        Assert.True(Master.instance.WSlowMo);
        Bobma ice = Live<Bobma>().Single();
        // The ice blast is a Bobma on layer 24 with tag F, unlike the gold one on layer 22.
        Assert.Equal(24, ice.gameObject.layer);
        Assert.Equal("F", ice.tag);
        Assert.True(Until(() => Time.timeScale == 1f, 4));
        Assert.Equal(0.02f, Time.fixedDeltaTime, 5);
        Assert.False(Master.instance.WSlowMo);
    }

    [Fact]
    public void PausingStopsASlowMotionAndResumingBringsFullSpeedWhileSlowMotionWaitsOutAPause()
    {
        StartRun();
        Skimming();
        Master.instance.SlowMotion(0.3f, 0.2f, 1f, 0.5f);
        Assert.True(Until(() => Time.timeScale < 0.31f, 1));
        Master.instance.Pauza = true;
        // Pausing sets the time scale to 0.0001 at once, cutting off the slow motion.
        Assert.Equal(0.0001f, Time.timeScale);
        // A slow motion asked for during the pause must leave the pause's time scale alone.
        Master.instance.SlowMotion(0.5f, 0.1f, 0.1f, 0.1f);
        Do("wait 1");
        Assert.Equal(0.0001f, Time.timeScale);
        Master.instance.Pauza = false;
        // Unpausing gives full speed at once, and two seconds later it is still full speed with
        // the usual physics step.
        Assert.Equal(1f, Time.timeScale);
        Do("wait 2");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime, 5);
    }

    // ---- camera ----

    [Fact]
    public void TheCameraFollowsThePlayerZoomsOutWithHeightAndShakesOnAHit()
    {
        StartRun();
        Do("wait 0.6");
        // Taken at 0.6 s, while the player is still high in its first dive.
        float sizeHigh = Master.instance.Kamera2d.orthographicSize;
        Skimming();
        Do("wait 1");
        Camera cam = Master.instance.Kamera2d;
        // Skimming low, the view is smaller by more than 30 units than when the player was high.
        Assert.True(sizeHigh > cam.orthographicSize + 30);
        Vector3 v = cam.WorldToViewportPoint(Kulka.instance.trans.position);
        // The player sits in the left third of the view and the camera is ahead of it, so the view
        // shows what comes.
        Assert.InRange(v.x, 0.05f, 0.35f);
        Assert.InRange(v.y, 0.3f, 0.8f);
        Assert.True(Camera_T.instance.transform.position.x > Kulka.instance.trans.position.x);
        // The first rock's hit shakes the view's local position, which settles back at zero (its
        // piece may hit a chariot at once, whose slow motion shakes for a moment only).
        Assert.True(Until(() => Master.instance.ileKomboD > 0, 6));
        Assert.NotEqual(Vector3.zero, cam.transform.localPosition);
        Assert.True(Until(() => cam.transform.localPosition == Vector3.zero, 3));
    }
}
