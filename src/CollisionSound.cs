/*
 * Plays a random clip from Dzwieki on 2D collisions, at most once per PoczTime seconds.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class CollisionSound : MonoBehaviour {

	bool Poczekaj;

	public string[] Dzwieki;

	public Transform trans;

	public float PoczTime = 0.1f;

	void OnEnable()
	{
		trans = transform;
		Poczekaj = false;
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if(!Poczekaj && gameObject.activeSelf)
			StartCoroutine(Poczkaj());
	}
	IEnumerator Poczkaj()
	{
		// Volume is 300 divided by the distance from OdlegloscOdP, capped at 1. A distance of 600
		// gives 0.5, and anything within 300 plays at full volume.
		float Volumeee = 300 / ObiektyManager.instance.OdlegloscOdP(trans.position);
		Volumeee = Volumeee > 1 ? 1 : Volumeee;
		AudioManager.instance.Audio1FromString(Dzwieki[UnityEngine.Random.Range(0, Dzwieki.Length)], UnityEngine.Random.Range(0.79f, 1.22f), Volumeee);
		Poczekaj = true;
		yield return new WaitForSeconds(PoczTime);
		Poczekaj = false;
	}
}
