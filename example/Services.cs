using UnityEngine;

/// <summary>
/// What scene 0, the chunks and the prefabs hold for cloud save, reset, language, sound, colours, cross-promo, back key and intro.
/// </summary>
public static partial class Scenes
{
    static void BuildServices()
    {
    }

    static void RegisterServices()
    {
    }
}
