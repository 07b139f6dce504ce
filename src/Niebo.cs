using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// One cloud layer. As the camera moves on, clouds from pool PoolName are spawned at the
/// KoniecChmur mark, which then moves Odstep further; clouds left Zasieg behind the camera are
/// despawned. Master.UsunChmury resets the list, the mark (to StartPoz) and the pool.
/// </summary>
public class Niebo : MonoBehaviour {

	public string PoolName;
	public Transform[] Chmury;
	public Transform KoniecChmur;
	public Vector3 StartPoz;
	public List<Transform> Zespamowane = new List<Transform>();

	public float Odstep = 400;
	public float Zasieg = 1500;
	public float RozrzutY = 50;

	void Awake () {
		StartPoz = KoniecChmur.localPosition;
	}

	void Update () {
		if (Camera_T.instance == null || Chmury.Length == 0) {
			return;
		}
		float KamX = Camera_T.instance.transform.position.x;

		// At most one cloud a frame. It takes the mark's parent, so it moves with the layer.
		if (KoniecChmur.position.x < KamX + Zasieg) {
			Transform Prefab = Chmury[Random.Range(0, Chmury.Length)];
			Vector3 Poz = KoniecChmur.position + new Vector3(0, Random.Range(-RozrzutY, RozrzutY), 0);
			Transform Chmura = PoolManager.Pools[PoolName].Spawn(Prefab, Poz, Quaternion.identity);
			Chmura.parent = KoniecChmur.parent;
			Zespamowane.Add(Chmura);
			KoniecChmur.localPosition = KoniecChmur.localPosition + new Vector3(Odstep, 0, 0);
		}

		for (int i = Zespamowane.Count - 1; i >= 0; i--) {
			if (Zespamowane[i] == null) {
				Zespamowane.RemoveAt(i);
			} else if (Zespamowane[i].position.x < KamX - Zasieg) {
				PoolManager.Pools[PoolName].Despawn(Zespamowane[i]);
				Zespamowane.RemoveAt(i);
			}
		}
	}
}
