using UnityEngine;

/// <summary>
/// What scene 0, the chunks and the prefabs hold for enemies, the prince, bosses and levels, pause, tutorial and revive.
/// </summary>
public static partial class Scenes
{
    static void BuildEnemies()
    {
    }

    static void RegisterEnemies()
    {
    }

    static void FillChunkEnemies(Teren t, string name)
    {
    }
}
