using UnityEngine;

/// <summary>
/// What scene 0, the chunks and the prefabs hold for the store, in-app purchases, ads, achievements and the end screen's extras.
/// </summary>
public static partial class Scenes
{
    static void BuildShop()
    {
    }

    static void RegisterShop()
    {
    }
}
