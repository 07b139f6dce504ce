/*
 * Pooled debris that despawns after a random time between MinCzas and MaxCzas, when its speed
 * drops below 5 (checked every 0.5 s), or when TrigSkr reports more than IleUdezen hits. On
 * despawn it shows a particle burst and plays a sound if visible, then spawns a piece from Kawalki
 * at each KawalkiTrans position.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Stone : MonoBehaviour
{
	public int Naliczanie;
	public TrigerDragon TrigSkr;
	public string[] Kawalki;
	public Transform[] KawalkiTrans;
	public bool Kamien = true;
	public float MaxCzas = 9;
	public float MinCzas = 6;
	public int IleUdezen = 1;

	void OnEnable(){
		Naliczanie = 0;
		PoolManager.Pools["P"].Despawn(transform, Random.Range(MinCzas, MaxCzas));
		// Paired with the removal in OnDisable so a reused instance does not stack handlers.
		TrigSkr.HitEvent += BylHit;
		StartCoroutine(MojUpdate());
	}
	
	IEnumerator MojUpdate() {
		
		while (true){
			yield return new WaitForSeconds(0.5f);
			MyUpdate();
		}
	}
	
	void OnDisable(){
		TrigSkr.HitEvent -= BylHit;
	}

	void MyUpdate(){
		if (GetComponent<Rigidbody2D>().velocity.magnitude < 5){
			PoolManager.Pools["P"].Despawn(transform);
		}
	}

	void BylHit(bool b){
		Naliczanie ++;
		// The check is strictly greater, so with IleUdezen 1 the second hit despawns it.
		if (Naliczanie > IleUdezen){
			PoolManager.Pools["P"].Despawn(transform);
		}
	}

	void OnDespawned(){
		if (gameObject.GetComponent<Renderer>().isVisible){
			ZabijF();
			AudioManager.instance.Audio3FromString("derbis2", UnityEngine.Random.Range(0.89f, 1.22f), 1);
		}
		if (KawalkiTrans != null){
			for (int u =0; u<KawalkiTrans.Length; u++){
				// Kawalki and KawalkiTrans are matched by index, so Kawalki needs at least as many
				// entries.
				Transform Kawalek = Resources.Load(Kawalki[u], typeof(Transform)) as Transform;
				Transform kaw = PoolManager.Pools["P"].Spawn(Kawalek, KawalkiTrans[u].position, Quaternion.identity);
				kaw.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100));
				kaw.GetComponent<Rigidbody2D>().angularVelocity = UnityEngine.Random.Range(-100, 100);
			}
		}
	}

	public void ZabijF(){
		// Kamien picks stone or wood particles; both use the brown colour and size 15.
		if (Kamien){
			Master.instance.PartKol = Master.instance.Brazowy;
			Master.instance.PartSize = 15;
			PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartStone_, transform.position, Quaternion.identity);
		}
		else{
			Master.instance.PartKol = Master.instance.Brazowy;
			Master.instance.PartSize = 15;
			PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDrewno_, transform.position, Quaternion.identity);
		}
	}
}
