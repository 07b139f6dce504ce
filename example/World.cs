using System.Collections.Generic;
using PathologicalGames;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

/// <summary>
/// The run's world: pool P's prefab, ObiektyManager's prefabs, the camera, the player prefab and
/// the chunk scenes.
/// </summary>
public static partial class Scenes
{
    // The ground layer that Kulka, the camera, the princess and the bones test (whatIsGround).
    const int GroundLayer = 8;
    // The player's gravity scale: under ground its rise (450 + 50 at rest) must beat gravity x 9.81.
    const float Gravity = 30f;
    const float PlayerRadius = 12f;
    // A chunk's ground runs from its origin to its Koniec, top at y 0.
    const float ChunkLength = 800f;
    const float ChunkDepth = 5000f;

    static GameObject playerPrefab;
    static GameObject castlePrefab;

    static void BuildObiektyManager()
    {
        ObiektyManager om = Make("ObiektyManager", null, typeof(ObiektyManager)).GetComponent<ObiektyManager>();
        // Art only: blank placeholders.
        foreach (string name in new[] { "KrewSprite", "KrewBigSprite", "PociskPref", "RycerzDeth", "Wykrzyknik" })
            Set(om, name, Prefab(name).transform);
        // Particle bursts go back to pool P after 5 s (Partikle_Sp).
        foreach (string name in new[] { "PartDSmal", "PartiklePExplo", "PartiklePExplo2", "PartDrewno_", "PartStone_", "PartOwca_", "PartDym",
            "Partikle_puff", "PExploLiscie", "ExploSpalony" })
        {
            GameObject burst = Prefab(name, typeof(ParticleSystem), typeof(Partikle_Sp));
            burst.GetComponent<Partikle_Sp>().Partikle = burst.GetComponent<ParticleSystem>();
            Set(om, name, burst.transform);
        }
        // A spawned copy that the code reads: the blot gets its size. (BuildGameplay sets the
        // gameplay prefabs: debris, coins, pick-ups, meteors and blasts.)
        GameObject plamka = Prefab("Plamka", typeof(SizeOfPlamka), typeof(tk2dSprite));
        plamka.GetComponent<SizeOfPlamka>().Spritee = plamka.GetComponent<tk2dSprite>();
        om.Plamka = plamka.transform;
    }

    static void BuildWorld()
    {
        // Camera_T moves the 2D camera, which shakes in its local space, and backs off Kam2.
        Camera_T cam = Make("Camera_T", null, typeof(Camera_T)).GetComponent<Camera_T>();
        cam.transform.position = Kamera2d.transform.position;
        Kamera2d.transform.SetParent(cam.transform, false);
        Kamera2d.transform.localPosition = Vector3.zero;
        cam.Kam = Kamera2d;
        cam.Kam2 = Make("Kamera2", cam.transform, typeof(Camera)).GetComponent<Camera>();
        cam.LayerCelWidzi = 1 << GroundLayer;

        Master.SinglePlayer = playerPrefab;
        Master.Plany = new[] { Make("Plany0", null).transform };
        Master.Plamki = new[] { Prefab("Plamka16").transform };

        // The first chunk (Pierwszy) stands under the spawn point; the loaded ones chain on its end.
        Teren first = Chunk("Teren0", true);
        first.transform.position = new Vector3(IntManager.Okno.position.x - ChunkLength / 2, 0, 0);
        first.PriincesKont = Make("PriincesKont", first.transform).transform;

        // The boss phase: a castle prefab per name, then the base-loop chunk scenes.
        foreach (string[] names in new[] { Master.World0_Zamek, Master.World1_Zamek, Master.World2_Zamek, Master.World3_Zamek })
            foreach (string name in names) EngineLoop.RegisterResource("Prefab/" + name, castlePrefab);
        foreach (string[] names in new[] { Master.World0_BazaLoop, Master.World1_BazaLoop, Master.World2_BazaLoop, Master.World3_BazaLoop })
            foreach (string name in names) EngineLoop.RegisterScene(name, () => Chunk(name, false));
    }

    static void RegisterPlayer()
    {
        // Pool P: Master.Awake instantiates it.
        Resource("Prefab/Pool_P", typeof(SpawnPool)).GetComponent<SpawnPool>().poolName = "P";

        // The princess (Kulka.Awake seats her on the tail; on death Princes and her collider wake).
        GameObject princes = Resource("Prefab/PrincesAnim", typeof(Animator), typeof(Princes), typeof(CircleCollider2D));
        princes.GetComponent<Princes>().enabled = false;
        princes.GetComponent<Princes>().LayerGround = 1 << GroundLayer;
        princes.GetComponent<CircleCollider2D>().enabled = false;

        // The bones thrown on death fall as the princess's body does (gravity scale 50).
        foreach (string kosc in new[] { "Kosc0", "Kosc1", "Kosc2" })
            Resource("Prefab/" + kosc, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Kosc)).GetComponent<Rigidbody2D>().gravityScale = 50;

        // A tail segment: it follows the one before it (KulaOgon moves its kinematic body).
        GameObject wagon = Prefab("Wagon", typeof(KulaOgon), typeof(Rigidbody2D));
        wagon.layer = 12;
        wagon.GetComponent<Rigidbody2D>().isKinematic = true;
        KulaOgon ogon = wagon.GetComponent<KulaOgon>();
        ogon.Kontener = Part("Kontener", wagon).transform;
        ogon.SprajktKont = Part("SprajktKont", ogon.Kontener.gameObject).transform;
        ogon.Cien = Part("Cien", wagon).transform;
        ogon.SiedzDlaKsiezni = Part("SiedzDlaKsiezni", ogon.Kontener.gameObject).transform;

        // The player: layer 12 in the air, 10 while touching or under ground.
        GameObject p = Prefab("Smok", typeof(Kulka), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(AudioSource));
        p.layer = 12;
        p.GetComponent<Rigidbody2D>().gravityScale = Gravity;
        p.GetComponent<Rigidbody2D>().fixedAngle = true;
        p.GetComponent<CircleCollider2D>().radius = PlayerRadius;
        Kulka k = p.GetComponent<Kulka>();
        k.whatIsGround = 1 << GroundLayer;
        k.Layer16 = 1 << 16;
        k.RadiiusKol = PlayerRadius;
        k.IleWagonow = 5;
        k.Wagon = new[] { wagon, wagon, wagon, wagon, wagon };
        k.Srodek = Part("Srodek", p).transform;
        k.Glowa = Part("Glowa", k.Srodek.gameObject).transform;
        k.Czujka16 = Part("Czujka16", p).transform;
        k.myWings = Part("Wings", p).transform;
        k.OwcaWMordzie = Part("OwcaWMordzie", k.Glowa.gameObject);
        k.OwcaWMordzie.SetActive(false);
        k.Trail__ = Part("Trail", p, typeof(Trail)).GetComponent<Trail>();
        k.TrailGrrr = Part("TrailGrrr", p, typeof(SmokeTrail), typeof(AudioSource)).GetComponent<SmokeTrail>();
        k.TrailGrrrOgien = Part("TrailGrrrOgien", p, typeof(SmokeTrail), typeof(AudioSource)).GetComponent<SmokeTrail>();
        k.Trail__Dym = Part("TrailDym", p, typeof(SmokeTrail), typeof(MeshRenderer)).GetComponent<SmokeTrail>();
        k.PartikleGround = Part("PartikleGround", p, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        k.PartEmiter = Part("PartEmiter", p, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        // The dragon trigger (layer 11) and the coin collector (layer 26).
        // Under Srodek: a rope (Lina) looks two parents up from any layer-11 trigger for a saddle.
        GameObject triger = Part("TrigerDragon", k.Srodek.gameObject, typeof(TrigerDragon), typeof(CircleCollider2D));
        triger.layer = 11;
        triger.GetComponent<CircleCollider2D>().isTrigger = true;
        triger.GetComponent<CircleCollider2D>().radius = PlayerRadius * 1.5f;
        k.TrigerDragonSkr = triger.GetComponent<TrigerDragon>();
        GameObject zbieracz = Part("ZbieraczMonet", p, typeof(ZbieraczMonet), typeof(CircleCollider2D));
        zbieracz.layer = 26;
        zbieracz.GetComponent<CircleCollider2D>().isTrigger = true;
        zbieracz.GetComponent<CircleCollider2D>().radius = 40f;
        // The face: Miny picks the mouth and eyes that Twarz shows.
        GameObject twarz = Part("Twarz", k.Glowa.gameObject, typeof(Miny), typeof(Twarz));
        twarz.GetComponent<Twarz>().UstaZestaw = new[] { Part("Usta0", twarz), Part("Usta1", twarz) };
        twarz.GetComponent<Twarz>().OczyZestaw = new[] { Part("Oczy0", twarz), Part("Oczy1", twarz) };
        k.MinySkr = twarz.GetComponent<Miny>();
        PlayerForEnemies(p);
        playerPrefab = p;
    }

    static void RegisterChunks()
    {
        // The castle that opens a boss phase (Master.WczytajStartBazy): a chunk with its base detector and logo.
        castlePrefab = EngineLoop.MakeAsset(() =>
        {
            Teren t = Chunk("Zamek", false);
            t.WykrBaza = Make("WykrBaza", t.transform);
            t.WykrBaza.SetActive(false);
            t.Logo = Make("Logo", t.transform).transform;
            return t.gameObject;
        });
        foreach (string name in ChunkNames()) EngineLoop.RegisterScene(name, () => Chunk(name, false));
    }

    /// <summary>The chunk names Master builds in its own code: tutorial, easy, hard and drop chunks.</summary>
    static IEnumerable<string> ChunkNames()
    {
        yield return "W0_T_0";
        yield return "W0_T_1";
        for (int w = 0; w < 4; w++)
            foreach (string kind in new[] { "L", "T" })
                for (int z = 0; z < 3; z++)
                    for (int l = 0; l < (z == 0 ? 5 : 3); l++)
                        yield return "W" + w + "_" + kind + "_Z" + z + "_L" + l;
        for (int s = 0; s < 3; s++) yield return "W0_S" + s;
    }

    /// <summary>A plain chunk, named after its scene: ground on the ground layer, its end, middle and background plan.</summary>
    static Teren Chunk(string name, bool first)
    {
        Teren t = Make(name, null, typeof(Teren)).GetComponent<Teren>();
        t.Pierwszy = first;
        t.Kolider = Make("Ground", t.transform, typeof(PolygonCollider2D));
        t.Kolider.layer = GroundLayer;
        t.Kolider.GetComponent<PolygonCollider2D>().points = new[]
        {
            new Vector2(0, 0), new Vector2(ChunkLength, 0), new Vector2(ChunkLength, -ChunkDepth), new Vector2(0, -ChunkDepth)
        };
        t.Koniec = At("Koniec", t.transform, ChunkLength, 0);
        t.Srodek = At("Srodek", t.transform, ChunkLength / 2, 0);
        t.Plan0 = Make("Plan0", t.transform).transform;
        t.KoniecPlanu0 = At("KoniecPlanu0", t.Plan0, ChunkLength, 0);
        FillChunk(t, name);
        return t;
    }
}
