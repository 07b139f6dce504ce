/*
 * A cannon that fires pooled projectiles at Kulka.instance when it is to the left of the cannon
 * and within 800 units. A loop started on enable checks about every 1.6 seconds. wAtakuE holds
 * wAtaku true during a cooldown so the loop starts no second attack, and Atak plays the animation
 * and sound, then spawns the projectile and a particle.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Armata : MonoBehaviour {

	public Transform Wyrzutnia;
	public Transform Pocisk;

	public bool wAtaku;

	public Animator Anim;

	void Awake ()
	{
		Pocisk = Resources.Load( "Prefab/PociskArm", typeof(Transform) ) as Transform;
	}

	/// <summary>
	/// Resetting wAtaku here lets a cannon that was disabled mid-cooldown fire again once it is
	/// re-enabled.
	/// </summary>
	void OnEnable ()
	{
		wAtaku = false;
		StartCoroutine(CoJakisCzas());
	}

	IEnumerator CoJakisCzas ()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.1f);

			if(Kulka.instance != null)
		    {
				if(Kulka.instance.trans.position.x < transform.position.x && !wAtaku)
				{
					if(transform.position.x - Kulka.instance.trans.position.x < 800f)
						{
							StartCoroutine(wAtakuE());
						}
				}
		    }

			yield return new WaitForSeconds(1.5f);
		}
	}

	IEnumerator wAtakuE ()
	{
		wAtaku = true;
		Atak();
		float RAnd = Random.Range(-0.03f, 0.04f);

		float Przewrwa = 2.5f + RAnd;

		// The cooldown is 2.5 s plus a random offset from -0.03 to 0.04, cut to 1.5 s once
		// Master.instance.Dystans passes 500.
		if(Master.instance.Dystans > 500f)
			Przewrwa = 1.5f + RAnd;

		yield return new WaitForSeconds(Przewrwa);

		wAtaku = false;
	}

	void Atak () 
	{

		if(Anim != null)
		Anim.Play("Dzialo_Bum", 0, 0.0f);

		AudioManager.instance.Audio1FromString("Armata", Random.Range(0.79f,1.22f), 1f);
	

		Transform spawnedTransform = PoolManager.Pools["P"].Spawn(Pocisk, Wyrzutnia.position, Wyrzutnia.rotation);
		// A reused pool instance may still carry motion, so velocity and spin are zeroed before
		// the impulse of 700 toward negative local x.
		spawnedTransform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		spawnedTransform.GetComponent<Rigidbody2D>().angularVelocity =0f;
		spawnedTransform.GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(-700f,0f), ForceMode2D.Impulse);

		
		Master.instance.PartKol = Color.yellow;
		Master.instance.PartSize = 40f;

		PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, Wyrzutnia.position, Quaternion.identity);
	}
}
