using UnityEngine;

/// <summary>
/// What scene 0, the chunks and the prefabs hold for coins, combos, power-ups, destruction, slow motion and the camera.
/// </summary>
public static partial class Scenes
{
    static void BuildGameplay()
    {
    }

    static void RegisterGameplay()
    {
    }

    static void FillChunkGameplay(Teren t, string name)
    {
    }
}
