/*
 * Drives a pooled physics coin. It is launched on enable and pulled toward Master.instance.Player
 * after a 0.4 s delay. Once within 35 units it credits KasaDoPRzekaz to CoinCollected, despawns to
 * pool "P" and plays a sound.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class CoinPhysics : MonoBehaviour {
	
	public bool Przyciagaj;
	public Transform Target;

	public Transform trans;

	public int KasaDoPRzekaz;

	/// <summary>
	/// Runs on every enable. Velocity, spin and the trigger are cleared so a pooled coin carries
	/// nothing from its last use, then it is launched at (200, 300).
	/// </summary>
	void OnEnable()
	{
		trans = transform;
		Przyciagaj = false;
		GetComponent<Collider2D>().isTrigger = false;
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().angularVelocity = 0;
		Target = Master.instance.Player;
		GetComponent<Rigidbody2D>().velocity = new Vector2(200, 300);
		KasaDoPRzekaz = Master.instance.PodajMonety;
		StartCoroutine(Poczekaj());
	}

	IEnumerator Poczekaj()
	{
		// Until this delay ends, the coin is solid and flies on its launch velocity. Only then
		// does FixedUpdate start steering and the collider become a trigger.
		yield return new WaitForSeconds(0.4f);
		Przyciagaj = true;
		GetComponent<Collider2D>().isTrigger = true;
	}

	void FixedUpdate()
	{
		if(Target != null && Przyciagaj)
		{
			Vector3 Kierunek = Target.position - trans.position;
			Kierunek = Kierunek.normalized;

			// Blends velocity toward 1600 units/s aimed at the target. In FixedUpdate, deltaTime
			// is the fixed step, so at 0.02 s each step closes 30% of the gap.
			GetComponent<Rigidbody2D>().velocity = Vector2.Lerp(GetComponent<Rigidbody2D>().velocity, new Vector2(Kierunek.x, Kierunek.y) * 1600, 15 * Time.deltaTime);

			float distance = (Target.position - trans.position).magnitude;
			if(distance < 35)
			{
				PlayerManager.instance.CoinCollected += KasaDoPRzekaz;
				PoolManager.Pools["P"].Despawn(trans);
				AudioManager.instance.Audio2FromString(AudioKontener.instance.CoinBlum, 1, 1);
			}
		}
	}
}
