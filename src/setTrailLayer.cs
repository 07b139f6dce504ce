/*
 * Puts the trail renderer on the named sorting layer and order once at Start.
 */
using UnityEngine;

public class setTrailLayer : MonoBehaviour
{

    public TrailRenderer Trail;
    public string LayerName;
    public int SortingLayer;

    // Use this for initialization
    void Start()
    {
        Trail.GetComponent<Renderer>().sortingLayerName = LayerName;
        Trail.GetComponent<Renderer>().sortingOrder = SortingLayer;
    }
}
