/*
 * On enable, applies Master's shared particle colour and size to Part.
 */
using UnityEngine;

public class PartDym : MonoBehaviour {

	public ParticleSystem Part;

	private void OnEnable () {
		Part.startColor = Master.instance.PartKol;
		Part.startSize = Master.instance.PartSize;
	}
}
