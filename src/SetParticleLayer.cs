/*
 * Sets the particle renderer's sorting layer and order once in Awake, before it first renders.
 */
using UnityEngine;

public class SetParticleLayer : MonoBehaviour {

    public ParticleSystem Partikle;

    public string sortingLayerName;

    public int Layer;

	void Awake () {

        Partikle.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        Partikle.GetComponent<Renderer>().sortingOrder = Layer;
	}
}
