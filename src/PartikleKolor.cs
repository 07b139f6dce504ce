/*
 * On enable, tints Dym with Master's shared smoke colour.
 */
using UnityEngine;

public class PartikleKolor : MonoBehaviour {

	public ParticleSystem Dym;
	
	private void OnEnable () {
		Dym.startColor = Master.instance.PartDymKol;
	}
}
