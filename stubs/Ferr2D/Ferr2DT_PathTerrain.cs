// Stand-in for Ferr2D's Ferr2DT_PathTerrain: reaches its path and counts builds; no mesh is made.
using UnityEngine;

public class Ferr2DT_PathTerrain : MonoBehaviour
{
    public Ferr2D_Path Path
    {
        get { return GetComponent<Ferr2D_Path>(); }
    }

    // How many times Build ran.
    public int BuildCount { get; private set; }

    public void Build(bool aFullBuild = true)
    {
        BuildCount++;
    }
}
