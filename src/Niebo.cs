using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One cloud layer, as Master.UsunChmury reads it: its clouds (Zespamowane) from pool PoolName and
/// the KoniecChmur mark. UsunChmury clears the list, puts the mark back at StartPoz and empties the pool.
/// </summary>
public class Niebo : MonoBehaviour {

	public string PoolName;
	public Transform KoniecChmur;
	public Vector3 StartPoz;
	public List<Transform> Zespamowane = new List<Transform>();

	void Awake () {
		StartPoz = KoniecChmur.localPosition;
	}
}
