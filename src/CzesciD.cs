/*
 * Shows one randomly chosen sprite from Sprity, tinted with PartDymKol, and despawns itself to
 * pool "P" after 1.1 to 2.2 s. On despawn it spawns PartDrewno_ at its position and plays a sound.
 */
using UnityEngine;
using PathologicalGames;

public class CzesciD : MonoBehaviour {

	public tk2dSprite[] Sprity;

	void OnEnable()
	{
		Losuj();
        PoolManager.Pools["P"].Despawn(transform, UnityEngine.Random.Range(1.1f, 2.2f));
	}

	void Losuj()
	{
		foreach(tk2dSprite Sprajt in Sprity)
			Sprajt.gameObject.SetActive(false);
		
        // The integer Random.Range excludes its upper bound, so the index stays within Sprity.
        int randNumber = UnityEngine.Random.Range(0, Sprity.Length);
        
        Sprity[randNumber].color = Master.instance.PartDymKol;
        Sprity[randNumber].gameObject.SetActive(true);
	}

	void OnDespawned()
	{
		Master.instance.PartSize = 15;
		PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDrewno_, transform.position, Quaternion.identity);
		AudioManager.instance.Audio1FromString("Brr", UnityEngine.Random.Range(0.89f, 1.22f), 1f);
	}
}
