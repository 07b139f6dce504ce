/*
 * Hides this pickup and spawns the snow particle from pool P when a collider on layer 10 or 12
 * enters its trigger.
 */
using UnityEngine;

using PathologicalGames;

public class Punkty : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if(other.gameObject.layer == 12 || other.gameObject.layer == 10)
		{
			gameObject.SetActive(false);
			PoolManager.Pools["P"].Spawn (Master.instance.PartikleSnow, transform.position, Quaternion.identity);
		}
	}
}
