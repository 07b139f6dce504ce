/*
 * After a delay, shrinks the current player object and all its wagons, then replaces it with a
 * fresh copy of Master's single-player prefab at the same place. Start runs the countdown with
 * JakDlugo, and each Odliczaj call runs its own coroutine. The new object takes over the camera
 * target and Master's player references, and the old object and its wagons are destroyed.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class OdliczSmok : MonoBehaviour {

	public float JakDlugo = 9f;

	public float SpeedPodminay = 1f;

	private void Start () {

		Odliczaj(JakDlugo);

	}

	public void Odliczaj (float ile) {

		StartCoroutine(OdliczajE(ile));

	}

	IEnumerator OdliczajE (float ile) {

		yield return new WaitForSeconds(ile);

		for (int j = 0 ; j < Kulka.instance.IleWagonow; j++ ) {
				// Each wagon tweens to 0.2 scale over SpeedPodminay seconds; Go.defaultEaseType is
				// global, so it is set to QuadIn before each Go.to.
				Kulka.instance.WagonLista[j].offest = 1;
				Go.defaultEaseType = GoEaseType.QuadIn;
				Go.to(Kulka.instance.WagonLista[j].transform, SpeedPodminay, new GoTweenConfig().scale(new Vector3(0.2f, 0.2f, 0.2f)));
		}

		Go.defaultEaseType = GoEaseType.QuadIn;
		// The head's shrink time scales with the delay: ile = 9 gives 9 * 0.14 = 1.26 s, longer
		// than the 1.1 s wait below at default values.
		Go.to(Kulka.instance.transform, ile*0.14f, new GoTweenConfig().scale(new Vector3(0.3f, 0.3f, 0.3f)));
		
		yield return new WaitForSeconds(SpeedPodminay+0.1f);

		Camera_T.instance.AddOfsetX = 0f;

		Master.instance.PartKol = Color.yellow;
		Master.instance.PartSize = 150f;
		PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, transform.position, Quaternion.identity );
		Camera_T.instance.Shake(0.2f, 6);
		
		// Held in a local so the old object's wagons and velocity stay reachable after Master's
		// player fields point to the new one.
		Kulka OldKulka = Kulka.instance;

		GameObject newSmok = Instantiate (Master.instance.SinglePlayer.gameObject, Master.instance.Player.position, Kulka.instance.trans.rotation);
		Camera_T.instance.target = newSmok.transform;
		Master.instance.Player = newSmok.transform;
		Master.instance.PlayerSkr = newSmok.gameObject.GetComponent<Kulka>();
		// Only the horizontal speed is made non-negative: an old velocity of (-40, 10) becomes
		// (40, 10).
		newSmok.GetComponent<Rigidbody2D>().velocity = new Vector3(Mathf.Abs(OldKulka.GetComponent<Rigidbody2D>().velocity.x), OldKulka.GetComponent<Rigidbody2D>().velocity.y);
		
		for (int i = 0; i < OldKulka.WagonLista.Count; i++) {
			Destroy(OldKulka.WagonLista[i].gameObject);
		}
		
		Destroy(OldKulka.gameObject);

		Camera_T.instance.ZoomInG = 0f;
		
	}




}
