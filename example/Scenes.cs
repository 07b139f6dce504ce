using System;
using System.Collections.Generic;
using System.Reflection;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The scenes and prefabs, as Unity's Inspector would set them: scene 0 (the menu and the run's
/// managers), the chunk scenes and the prefabs the scripts load or spawn. Art is a blank placeholder.
/// </summary>
public static partial class Scenes
{
    // Scene 0's objects that other parts of the start refer to.
    public static Master Master;
    public static IntManager IntManager;
    public static Camera Kamera2d;
    public static Camera KameraGui;
    public static Transform GuiRoot;

    public static void Register()
    {
        EngineLoop.RegisterScene(0, BuildScene0);
        RegisterPlayer();
        RegisterChunks();
        RegisterUiPrefabs();
        RegisterGameplay();
        RegisterEnemies();
        RegisterShop();
        RegisterServices();
    }

    static void BuildScene0()
    {
        Transform pools = Make("Pools", null).transform;
        Pool("GUI", pools);

        Kamera2d = Make("Kamera2d", null, typeof(Camera)).GetComponent<Camera>();
        Kamera2d.orthographicSize = 200f;
        Kamera2d.transform.position = new Vector3(0, 0, -100);
        KameraGui = Make("KameraGui", null, typeof(Camera)).GetComponent<Camera>();
        KameraGui.orthographicSize = 1f;
        KameraGui.cullingMask = 1 << 5;
        KameraGui.transform.position = new Vector3(0, 0, -10);
        GuiRoot = Make("UI Root", null).transform;
        GuiRoot.gameObject.layer = 5;

        GameObject m = Make("Master", null, typeof(Master));
        Master = m.GetComponent<Master>();
        Master.Kamera2d = Kamera2d;
        Master.KameraGui = KameraGui;
        foreach (string anchor in new[] { "AnchorTopLeft", "AnchorTopRight", "AnchorTopCenter", "AnchorCenter", "AnchorRight", "AnchorLeft" })
            Set(Master, anchor, Make(anchor, GuiRoot).transform);
        Master.DystLabel = Label("DystLabel", GuiRoot, "");
        Master.VelLabel = Label("VelLabel", GuiRoot, "0");
        Master.KomboLabel = Label("KomboLabel", GuiRoot, "");
        Master.IleMamDoOgniaLabel = Label("IleMamDoOgniaLabel", GuiRoot, "");
        Master.DestrNumberLebel = Label("DestrNumberLebel", GuiRoot, "");
        Master.PrelTlen = Make("PrelTlen", GuiRoot, typeof(UISprite)).GetComponent<UISprite>();
        // The oxygen bar shows only while oxygen runs low.
        Master.PrelTlen.gameObject.SetActive(false);
        Master.CamAudioListener = Kamera2d.gameObject.AddComponent<AudioListener>();
        Master.World0_Zamek = new[] { "Zamek0_0", "Zamek0_1", "Zamek0_2" };
        Master.World1_Zamek = new[] { "Zamek1_0", "Zamek1_1", "Zamek1_2" };
        Master.World2_Zamek = new[] { "Zamek2_0", "Zamek2_1", "Zamek2_2" };
        Master.World3_Zamek = new[] { "Zamek3_0", "Zamek3_1", "Zamek3_2" };
        Master.World0_BazaLoop = new[] { "W0_Baza_0", "W0_Baza_1" };
        Master.World1_BazaLoop = new[] { "W1_Baza_0", "W1_Baza_1" };
        Master.World2_BazaLoop = new[] { "W2_Baza_0", "W2_Baza_1" };
        Master.World3_BazaLoop = new[] { "W3_Baza_0", "W3_Baza_1" };

        Make("DataCR", null, typeof(DataCR));
        PlayerManager pm = Make("PlayerManager", null, typeof(PlayerManager)).GetComponent<PlayerManager>();
        pm.TotalCoinLabel = Label("TotalCoinLabel", GuiRoot, "0");
        pm.LewelExpLabel = Label("LewelExpLabel", GuiRoot, "0");
        pm.FlagaObj = Make("Flaga", GuiRoot).transform;
        BuildObiektyManager();

        IntManager = Make("IntManager", null, typeof(IntManager)).GetComponent<IntManager>();
        IntManager.ButtonPauza = Make("ButtonPauza", GuiRoot).transform;
        IntManager.ButtonPauza.gameObject.SetActive(false);
        IntManager.InTower = Make("InTower", null).transform;
        IntManager.Okno = Make("Okno", null).transform;
        IntManager.Okno.position = new Vector3(0, 150, 0);
        IntManager.MenuBtny = Make("MenuBtny", GuiRoot);
        Master.intManagerSkr = IntManager;

        BuildWorld();
        BuildUi();
        BuildGameplay();
        BuildEnemies();
        BuildShop();
        BuildServices();
    }

    /// <summary>What a chunk scene holds beyond its ground, by the chunk's name.</summary>
    static void FillChunk(Teren t, string name)
    {
        FillChunkGameplay(t, name);
        FillChunkEnemies(t, name);
    }

    // ---- helpers ----

    /// <summary>Makes an object with the given components under a parent.</summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
            go.layer = parent.gameObject.layer;
        }
        return go;
    }

    /// <summary>Makes a prefab (an asset: it never wakes) with the given components.</summary>
    public static GameObject Prefab(string name, params Type[] components)
    {
        return EngineLoop.MakeAsset(() => new GameObject(name, components));
    }

    /// <summary>A prefab registered as a Resources path (its name is the last part of the path).</summary>
    public static GameObject Resource(string path, params Type[] components)
    {
        GameObject go = Prefab(path.Substring(path.LastIndexOf('/') + 1), components);
        EngineLoop.RegisterResource(path, go);
        return go;
    }

    /// <summary>A child made inside a prefab.</summary>
    public static GameObject Part(string name, GameObject prefab, params Type[] components)
    {
        return EngineLoop.MakeAsset(() => Make(name, prefab.transform, components));
    }

    /// <summary>An empty object at a local position under a parent (a mark or a spawn point).</summary>
    public static Transform At(string name, Transform parent, float x, float y)
    {
        Transform t = Make(name, parent).transform;
        t.localPosition = new Vector3(x, y, 0);
        return t;
    }

    public static UILabel Label(string name, Transform parent, string text)
    {
        UILabel l = Make(name, parent, typeof(UILabel)).GetComponent<UILabel>();
        l.text = text;
        return l;
    }

    public static SpawnPool Pool(string name, Transform parent)
    {
        SpawnPool p = Make("Pool_" + name, parent, typeof(SpawnPool)).GetComponent<SpawnPool>();
        p.poolName = name;
        return p;
    }

    /// <summary>Sets a field or property by name, as the Inspector does.</summary>
    public static void Set(object target, string member, object value)
    {
        Type t = target.GetType();
        FieldInfo f = t.GetField(member, BindingFlags.Instance | BindingFlags.Public);
        if (f != null) { f.SetValue(target, value); return; }
        t.GetProperty(member, BindingFlags.Instance | BindingFlags.Public).SetValue(target, value);
    }
}
