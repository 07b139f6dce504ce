/*
 * Checks three asset behaviours by building objects inside Scene and then advancing time with
 * EngineLoop.Run or EngineLoop.Frame. Zabij returns its object to the pool named by NamePool after
 * a delay. Partikle_Sp plays its ParticleSystem and leaves after five seconds. Rzezba reshapes a
 * Ferr2D path as its Gora and Dol transforms move. Results are read from activeSelf, from what the
 * pool hands back and from the path's vertices.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class AssetScriptsTests : EngineTest
{
    /// <summary>
    /// The pool's GameObject is named after the pool. poolName is the value Zabij.NamePool must
    /// match, which is "P" in the first test.
    /// </summary>
    static SpawnPool Pool(string name)
    {
        SpawnPool pool = new GameObject("Pool_" + name).AddComponent<SpawnPool>();
        pool.poolName = name;
        return pool;
    }

    [Fact]
    public void ZabijDespawnsIntoItsPoolBetweenItsTwoDelays()
    {
        // These are declared outside the lambda so the test can still use what Scene built after
        // Scene returns.
        Transform prefab = null;
        SpawnPool pool = null;
        Scene(() =>
        {
            pool = Pool("P");
            prefab = EngineLoop.MakeAsset(() => new GameObject("Iskra", typeof(Zabij)).transform);
            Zabij z = prefab.GetComponent<Zabij>();
            z.NamePool = "P";
            z.TimeDoZabiciaMin = 1f;
            z.TimeDoZabiciaMax = 2f;
        });
        Transform spark = pool.Spawn(prefab, Vector3.zero, Quaternion.identity);
        Assert.True(spark.gameObject.activeSelf);
        // At 0.9 s no delay between TimeDoZabiciaMin 1 and TimeDoZabiciaMax 2 has passed yet. At
        // 0.9 + 1.2 = 2.1 s every such delay has passed. So both asserts hold for any delay in
        // that range.
        EngineLoop.Run(0.9f);
        Assert.True(spark.gameObject.activeSelf);
        EngineLoop.Run(1.2f);
        Assert.False(spark.gameObject.activeSelf);
        // Spawn handing back the same instance shows the object was returned to pool P for reuse,
        // not destroyed.
        Assert.Same(spark, pool.Spawn(prefab, Vector3.zero, Quaternion.identity));
    }

    [Fact]
    public void PartikleSpClearsReplaysAndReturnsToPoolPAfterFiveSeconds()
    {
        Transform prefab = null;
        SpawnPool pool = null;
        Scene(() =>
        {
            pool = Pool("P");
            prefab = EngineLoop.MakeAsset(() => new GameObject("Wybuch", typeof(ParticleSystem), typeof(Partikle_Sp)).transform);
            // Links the component to the ParticleSystem on the same prefab, which the spawn is
            // expected to start playing.
            prefab.GetComponent<Partikle_Sp>().Partikle = prefab.GetComponent<ParticleSystem>();
        });
        Transform boom = pool.Spawn(prefab, new Vector3(3, 4, 0), Quaternion.identity);
        ParticleSystem ps = boom.GetComponent<ParticleSystem>();
        Assert.True(ps.isPlaying);
        Assert.Equal(new Vector3(3, 4, 0), boom.position);
        // 4.9 s is just before the five-second return and 4.9 + 0.2 = 5.1 s is just after it.
        EngineLoop.Run(4.9f);
        Assert.True(boom.gameObject.activeSelf);
        EngineLoop.Run(0.2f);
        Assert.False(boom.gameObject.activeSelf);
    }

    [Fact]
    public void RzezbaReshapesTheLavaPathAsGoraAndDolMove()
    {
        Rzezba rzezba = null;
        Ferr2DT_PathTerrain teren = null;
        Scene(() =>
        {
            GameObject lawa = new GameObject("Lawa", typeof(Ferr2D_Path), typeof(Ferr2DT_PathTerrain));
            lawa.GetComponent<Ferr2D_Path>().pathVerts = new List<Vector2> { new Vector2(0, 0), new Vector2(0, 1), new Vector2(4, 1), new Vector2(4, 0) };
            teren = lawa.GetComponent<Ferr2DT_PathTerrain>();
            rzezba = new GameObject("Rzezba").AddComponent<Rzezba>();
            rzezba.TerenLawa = teren;
            rzezba.Gora = new GameObject("Gora").transform;
            rzezba.Dol = new GameObject("Dol").transform;
            rzezba.GoraStart = 1f;
            rzezba.GoraFinish = 5f;
            rzezba.DolStart = 0f;
            rzezba.DolFinish = -2f;
        });
        // After one second, Gora must be above 2 and Dol below -0.5. That means both have moved
        // from their start values, 1 and 0, toward their finish values, 5 and -2.
        EngineLoop.Run(1f);
        List<Vector2> verts = teren.Path.pathVerts;
        // More than ten rebuilds in one second means the terrain is rebuilt repeatedly as the
        // markers move, not once at setup.
        Assert.True(teren.BuildCount > 10);
        // Vertices 1 and 2 form the top edge and must stay within 0.3 of Gora. Vertices 0 and 3
        // form the bottom edge and must stay within 0.3 of Dol.
        Assert.Equal(verts[1].y, verts[2].y);
        Assert.InRange(Mathf.Abs(rzezba.Gora.localPosition.y - verts[1].y), 0f, 0.3f);
        Assert.Equal(verts[0].y, verts[3].y);
        Assert.InRange(Mathf.Abs(verts[0].y - rzezba.Dol.localPosition.y), 0f, 0.3f);
        // Only heights change, so the last vertex keeps its x of 4.
        Assert.Equal(4f, verts[3].x);
        Assert.True(verts[1].y > 2f && verts[0].y < -0.5f);
        // While Kierunek is 1 the top edge rises; up to 300 frames are run until it flips. At that
        // point the top edge rounds to GoraFinish 5.
        for (int f = 0; f < 300 && rzezba.Kierunek == 1; f++) EngineLoop.Frame();
        Assert.Equal(5f, Mathf.Round(verts[1].y));
        // The return phase (Kierunek -1) brings the top edge back to GoraStart 1.
        for (int f = 0; f < 300 && rzezba.Kierunek == -1; f++) EngineLoop.Frame();
        Assert.Equal(1f, Mathf.Round(verts[2].y));
    }
}
