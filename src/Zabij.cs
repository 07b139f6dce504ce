/*
 * Pooled object that despawns itself after a random delay between the min and max times, or at
 * once through ZabijF.
 */
using UnityEngine;
using PathologicalGames;

public class Zabij : MonoBehaviour {
	
	public string NamePool;
	
	public float TimeDoZabiciaMin;
	public float TimeDoZabiciaMax;
	
	void OnSpawned () {
		PoolManager.Pools[NamePool].Despawn(transform, Random.Range(TimeDoZabiciaMin, TimeDoZabiciaMax));
	}
	
	void ZabijF () {
		PoolManager.Pools[NamePool].Despawn(transform);
	}
}
