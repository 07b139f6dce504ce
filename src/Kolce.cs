/*
 * On a trigger contact from layer 10 or 12 it subtracts Moc from PlayerManager's Life, shakes the
 * camera and gives Kulka a vertical impulse away from itself. A layer 22 contact that is not
 * tagged F or G only runs Zabij. Zabij plays a randomly pitched sound, sets Master's particle
 * colour and size, spawns a pooled particle here and deactivates the object.
 */
using System;
using UnityEngine;

public class Kolce : MonoBehaviour
{
	public float Moc = 0.5f;

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.layer == 10 || other.gameObject.layer == 12)
		{
			PlayerManager.instance.Life -= this.Moc;
			Camera_T.instance.Shake(0.8f, 7.5f);
			// If Kulka is above this object it gets an upward impulse of 300, otherwise a downward
			// one, so it is pushed out on the side it came from.
			if (Kulka.instance.trans.position.y > base.transform.position.y)
			{
				Kulka.instance.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 300f), ForceMode2D.Impulse);
			}
			else
			{
				Kulka.instance.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, -300f), ForceMode2D.Impulse);
			}
			this.Zabij();
		}
		else if (other.gameObject.layer == 22 && other.gameObject.tag != "F" && other.gameObject.tag != "G")
		{
			this.Zabij();
		}
	}

	private void Zabij()
	{
		AudioManager.instance.Audio1FromString("derbis2", UnityEngine.Random.Range(0.78f, 1.22f), 1f);
		Master.instance.PartKol = Master.instance.Brazowy;
		Master.instance.PartSize = 15f;
		PathologicalGames.PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDrewno_, base.transform.position, Quaternion.identity);
		base.gameObject.SetActive(false);
	}
}
