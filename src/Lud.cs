/*
 * On its first trigger with layer 10 or 12, breaks apart. It turns its collider into a trigger,
 * notifies BudowlaSkr and spawns snow particles. It then spawns one DoSpamowania per frame at each
 * Poz and flings it away from the collider's position, then deactivates itself.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Lud : MonoBehaviour {

	public Transform[] Poz;

	public bool Koniec;

	public Transform DoSpamowania;

	public PolygonCollider2D Kol;

	public Budowla BudowlaSkr;
	
	IEnumerator Start () {
		// Kol is fetched one frame after start.
		yield return null;

		Kol = gameObject.GetComponent<PolygonCollider2D> ();
	}

	void Update () {

	}
	void OnTriggerEnter2D (Collider2D other){

		if (other.gameObject.layer == 12 || other.gameObject.layer == 10) {
			// Koniec makes further triggers do nothing once the break has started.
			if (!Koniec) {
				Koniec = true;
				StartCoroutine (Rozwal (other.transform.position));
			}
		}
	}

	IEnumerator Rozwal(Vector2 pozKol)
	{

		// If Kol is not yet set, the collapse effects are skipped but the pieces still spawn.
		if (Kol != null) {

			Kol.isTrigger = true;
			BudowlaSkr.Rozwalona ();

			PoolManager.Pools["P"].Spawn(Master.instance.PartikleSnow, transform.position, Quaternion.identity);

		}

		foreach (Transform child in Poz) {
			yield return null;

			Transform nowyLud = PoolManager.Pools["P"].Spawn(DoSpamowania, child.position, Quaternion.identity);

			// Dir points from the piece toward the collider, so multiplying by -200 sends it away
			// at 200 units per second.
			Vector2 Dir = pozKol - new Vector2(nowyLud.position.x , nowyLud.position.y);

			Dir = Dir.normalized;

			Rigidbody2D Rig = nowyLud.GetComponent<Rigidbody2D> ();
			Rig.velocity = Vector2.zero;
			Rig.angularVelocity = 0;

			// Velocity is zeroed, then set only after a physics step, so a reused pooled body
			// starts from rest.
			yield return new WaitForFixedUpdate();

			Rig.velocity = Vector2.zero;

			Rig.velocity = Dir * -200f;
			Rig.angularVelocity = Random.Range (-50, 50);

		}

		gameObject.SetActive (false);

		yield return null;


	}
}
