/*
 * On enable, applies Master's smoke colour and its shared particle size and speed to Dym.
 */
using UnityEngine;

public class PartSizeSpeed : MonoBehaviour {

	public ParticleSystem Dym;

	private void OnEnable () {
		Dym.startColor = Master.instance.PartDymKol;
		Dym.startSize = Master.instance.PartSize;
		Dym.startSpeed = Master.instance.PartSpeed;
	}
}
