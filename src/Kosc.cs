/*
 * On a collision with layer 8, when Master.Blood is on and the chance check passes, it spawns a
 * pooled KrewSprite at a random z rotation. The pac clip plays only for the first liczba
 * collisions of any layer.
 */
using System;
using UnityEngine;

public class Kosc : MonoBehaviour
{
	public AudioClip pac;
	public int liczba = 1;

	private void Start()
	{
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.layer == 8 && Master.instance.Blood && ExtRandom<bool>.Chance(30, 80))
		{
			Transform krew = ObiektyManager.instance.KrewSprite;
			krew.eulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(-360, 360));
			PathologicalGames.PoolManager.Pools["P"].Spawn(krew, base.transform.position, krew.rotation);
		}
		if (this.liczba > 0)
		{
			AudioManager.instance.Audio2S(this.pac, UnityEngine.Random.Range(0.28f, 1.22f), 1f);
			this.liczba--;
		}
	}
}
