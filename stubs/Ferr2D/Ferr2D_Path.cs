// Stand-in for Ferr2D's Ferr2D_Path: keeps the path's points only.
using System.Collections.Generic;
using UnityEngine;

public class Ferr2D_Path : MonoBehaviour
{
    public List<Vector2> pathVerts = new List<Vector2>();
}
