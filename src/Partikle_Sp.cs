/*
 * When spawned from pool P, restarts its particles and despawns itself 5 s later.
 */
using UnityEngine;
using PathologicalGames;

public class Partikle_Sp : MonoBehaviour {

	public ParticleSystem Partikle;

	void OnSpawned () {
		
		Partikle.Clear();
		Partikle.Play();
		PoolManager.Pools["P"].Despawn(transform, 5f);
	}
}
