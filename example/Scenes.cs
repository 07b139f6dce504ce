using UnityEngine;

/// <summary>
/// The scenes and prefabs, as Unity's Inspector would set them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineLoop.RegisterScene(0, BuildScene0);
    }

    static void BuildScene0()
    {
    }

    /// <summary>Makes an object with the given components under a parent; set its values after.</summary>
    public static GameObject Make(string name, Transform parent, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }
}
