/*
 * In Awake, puts the renderers of whichever trail components are assigned onto sorting layer Layer
 * with sorting order id, defaulting to Plan2 and 10; unassigned ones are skipped.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class TrailSetupLayer : MonoBehaviour
{
    public Trail TrailSkr;
    public SmokeTrail SmokeTrail;

    public string Layer = "Plan2";
    public int id = 10;

    void Awake()
    {
        if (TrailSkr != null)
        {
            TrailSkr.GetComponent<Renderer>().sortingOrder = id;
            TrailSkr.GetComponent<Renderer>().sortingLayerName = Layer;
        }

        if (SmokeTrail != null)
        {
            SmokeTrail.GetComponent<Renderer>().sortingOrder = id;
            SmokeTrail.GetComponent<Renderer>().sortingLayerName = Layer;
        }
    }

    void Update()
    {

    }
}
