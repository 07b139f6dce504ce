/*
 * Breaks this piece when it is active and a layer-22 collider enters. CzyDrewno chooses between
 * wood particles tinted Master.instance.Brazowy and stone particles tinted MojKolor, both at
 * SizeSkr, spawned from pool P. The piece then despawns itself.
 */
using UnityEngine;
using PathologicalGames;


public class rozw24 : MonoBehaviour 
{
	public bool CzyDrewno;
	public float SizeSkr = 10.0f;

	public Color MojKolor = Color.white;

	void OnTriggerEnter2D(Collider2D other) 
	{
		if(other.gameObject.layer == 22 && gameObject.activeSelf)
		{
			if(CzyDrewno == false)
			{
				Master.instance.PartKol = MojKolor;
				Master.instance.PartSize = SizeSkr;
				PoolManager.Pools["P"].Spawn (ObiektyManager.instance.PartStone_, transform.position,  Quaternion.identity);
			}else
				if(CzyDrewno == true)
			{
				Master.instance.PartKol = Master.instance.Brazowy;;
				Master.instance.PartSize = SizeSkr;
				PoolManager.Pools["P"].Spawn (ObiektyManager.instance.PartDrewno_, transform.position,  Quaternion.identity);
			}

			PoolManager.Pools["P"].Despawn(transform);
		}
	}
}
