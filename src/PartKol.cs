/*
 * On enable, copies Master's shared particle colour and size onto Partikle.
 */
using UnityEngine;

public class PartKol : MonoBehaviour {

	public ParticleSystem Partikle;

	private void OnEnable () {
		Partikle.startColor = Master.instance.PartKol;
		Partikle.startSize = Master.instance.PartSize;
	}
}
