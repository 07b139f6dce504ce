/*
 * Moves this object toward a point 350 units right of and 1000 units above a target, and drops a
 * ray straight down from it to find the floor point KulaLawowa slides toward. Start waits for the
 * target and FixedUpdate does nothing until one is set. The approach slows as KulaLawowa gets near
 * the target, and the trail emits only within 300 units.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PigeonCoopToolkit.Effects.Trails;

public class Lawa : MonoBehaviour {

	public Transform target;
	public Transform trans;

	public Transform KulaLawowa;
	public Transform KoniecRaycasta;
	public LayerMask LayerTrasa;
	public Vector3 StartPoz;

	public SmoothTrail TrailLAwa;
	public float Odleglosc;
	public float NaliczanieSlabosci;


	IEnumerator Start()
	{


		StartPoz = transform.position;
		trans = transform;

		// Polls once a second until Master.instance.Player is non-null, then the loop ends.
		while (target == null) {
			yield return new WaitForSeconds (1f);
			if (Master.instance.Player != null) {
				target = Master.instance.Player;
			}
		}
	}

	void FixedUpdate () {
		if (target != null) {
			Vector3 Goraraycast = new Vector3(0, -1, 0);
			RaycastHit2D hitGora = Physics2D.Raycast(trans.position, Goraraycast, 1500, LayerTrasa);

			if (hitGora.collider != null)
			{
				KoniecRaycasta.position = new Vector3 (hitGora.point.x, hitGora.point.y, KoniecRaycasta.position.z);

			}else
			{
				// With no hit on LayerTrasa, the end marker is parked 1000 units straight below.
				KoniecRaycasta.position = new Vector3 (trans.position.x, trans.position.y-1000f, KoniecRaycasta.position.z);
			}

			Odleglosc = Vector3.Distance(target.position, KulaLawowa.position);

			// Beyond 300 units this is the only speed; at a distance of 500 it is 0.02, giving a
			// lerp factor of 0.48 per second.
			float Speed = 10f / Odleglosc;

			if (Odleglosc < 300) {
				TrailLAwa.Emit = true;

				// The lerp factor is (0.5 - Speed) per second: 0.3 within 300, 0.1 within 200, and
				// 0.4 once more than 9 seconds have built up.
				Speed = 0.2f;

				if (Odleglosc < 200) {

					Speed = 0.4f;

				}

				NaliczanieSlabosci += 1f*Time.deltaTime;

				if (NaliczanieSlabosci > 9)
					Speed = 0.1f;
			} else {
				TrailLAwa.Emit = false;
			}

			// Between 300 and 350 the built-up time is kept, so only moving past 350 resets it.
			if (Odleglosc > 350)
				NaliczanieSlabosci = 0f;
			
			trans.position = Vector3.Lerp(trans.position, new Vector3(target.position.x + 350,target.position.y + 1000,target.position.z), (0.5f - Speed)*Time.deltaTime);

			KulaLawowa.position = Vector3.Lerp(KulaLawowa.position, KoniecRaycasta.position,4f*Time.deltaTime);
		}
	}


}
