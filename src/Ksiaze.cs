/*
 * At start it shows one random Wlosy sprite in a random Kolory colour. Entering a layer 8 trigger
 * sets the Nurkuj flag and crosses to Nurek. Leaving that trigger crosses to Wyskok unless
 * KulkaSkr is underGround. WlaczLudka subscribes Dotkniety to KulkaSkr.JestDotyk and OnDisable
 * removes it, so Udezenie plays when isDotyk turns false outside Nurkuj. NaLinie spawns particles,
 * plays a sound, clears the flags and plays naLinie.
 */
using System;
using UnityEngine;

public class Ksiaze : MonoBehaviour
{
	public tk2dSprite[] Wlosy;
	public Color[] Kolory;
	public Animator Anim;
	public KulaOgon KulaOgon;
	public Kulka KulkaSkr;
	public AudioClip DzwiekCheckpont;

	private void Start()
	{
		this.SetHead(UnityEngine.Random.Range(0, this.Wlosy.Length), UnityEngine.Random.Range(0, this.Kolory.Length));
	}

	/// <summary>
	/// Only the entry at index ktoreWlosy is activated and tinted with Kolory[Kolor]. An
	/// out-of-range ktoreWlosy hides every sprite and never reads Kolory.
	/// </summary>
	public void SetHead(int ktoreWlosy, int Kolor)
	{
		int indeks = 0;
		foreach (tk2dSprite wlos in this.Wlosy)
		{
			if (indeks == ktoreWlosy)
			{
				wlos.gameObject.SetActive(true);
				wlos.color = this.Kolory[Kolor];
			}
			else
			{
				wlos.gameObject.SetActive(false);
			}
			indeks++;
		}
	}

	private void OnDisable()
	{
		if (this.KulkaSkr != null)
		{
			this.KulkaSkr.JestDotyk -= this.Dotkniety;
		}
	}

	private void Dotkniety(bool isDotyk)
	{
		if (!isDotyk && !this.Anim.GetBool("Nurkuj"))
		{
			this.Anim.CrossFade("Udezenie", 0.2f);
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.layer == 8)
		{
			this.Anim.SetBool("Nurkuj", true);
			this.Anim.CrossFade("Nurek", 0.01f);
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		// KulkaSkr is read here without a check, so it must already be assigned in the Inspector
		// or by WlaczLudka.
		if (other.gameObject.layer == 8 && this.Anim.GetBool("Nurkuj") && !this.KulkaSkr.underGround)
		{
			this.Anim.SetBool("Nurkuj", false);
			this.Anim.CrossFade("Wyskok", 0.2f);
		}
	}

	public void NaLinie()
	{
		Transform prefabCzastek = Resources.Load("Prefab/StPart", typeof(Transform)) as Transform;
		Transform czastki = PathologicalGames.PoolManager.Pools["P"].Spawn(prefabCzastek, base.transform.position, Quaternion.identity);
		// The spawned particles go back to the pool after 4 seconds.
		PathologicalGames.PoolManager.Pools["P"].Despawn(czastki, 4f);
		AudioManager.instance.Audio4S(this.DzwiekCheckpont, UnityEngine.Random.Range(0.89f, 1.23f));
		this.Anim.SetBool("Nurkuj", false);
		this.Anim.SetBool("Lata", false);
		this.Anim.Play("naLinie", 0);
	}

	public void WlaczLudka()
	{
		if (this.KulkaSkr == null)
		{
			this.KulkaSkr = this.KulaOgon.KulkaSkr;
		}
		this.KulkaSkr.JestDotyk += this.Dotkniety;
		AudioManager.instance.Audio2StringArrayRand(AudioKontener.instance.LudekLapie, UnityEngine.Random.Range(0.89f, 1.23f), 1f);
		this.Anim.CrossFade("Wyskok", 0.1f, 0, 1f);
	}
}
