/*
 * Breaks an object once, when a collider on KoliderLayer, layer 22 or layer 24 enters its trigger.
 * The break plays a random sound, spawns particle effects, swaps which child objects are active,
 * and throws debris pieces loaded from Resources away from the hitter.
 */
using UnityEngine;
using PathologicalGames;

public class OnTrigRozw : MonoBehaviour {

	public GameObject[] DoWylaczenia;
	public GameObject[] Wlaczenia;
	public bool Rozwalone;
	public Transform Srodek;

	public string[] Dzwiek;

	public string[] Odlamki;


	public Transform[] OdlamkiPoz;

	public bool ExploParticle;
	public bool Dym;

	public float DymSize;
	public int KoliderLayer = 12;
	public Color OdlamkiKolor = Color.white;
	public float WielkoscOdlam = 15;
	public float ForceRotationOdlamki = 600f;

	private void Start () {
		
	}

	private void OnTriggerEnter2D (Collider2D other) {

			if (other.gameObject.layer == KoliderLayer || other.gameObject.layer == 22 || other.gameObject.layer == 24) {
				
				if (!Rozwalone) {

						if (Dzwiek.Length > 0) {
							AudioManager.instance.Audio3FromString(Dzwiek[Random.Range(0, Dzwiek.Length)], Random.Range(0.89f,1.22f), 1f);
						}
								
						Master.instance.PartKol = OdlamkiKolor;
						Master.instance.PartSize = WielkoscOdlam;
						PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartStone_, Srodek.transform.position, Quaternion.identity );
							
						// Set before the swaps and spawns, so any later trigger entry is ignored;
						// nothing here resets it.
						Rozwalone = true;
					
						foreach (GameObject Obi in DoWylaczenia) {
							Obi.SetActive(false);
						}

						foreach (GameObject Obi in Wlaczenia) {
							Obi.SetActive(true);
						}
							
					if (ExploParticle) {
						PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo2, Srodek.transform.position, Quaternion.identity );
					}

					if (Dym) {
						// The stone spawn above left PartSize at WielkoscOdlam, so colour and size
						// are set again for the smoke spawn.
						Master.instance.PartKol = OdlamkiKolor;
						Master.instance.PartSize = DymSize;
						PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, Srodek.position, Quaternion.identity );
					}
							

						if (Odlamki.Length > 0) {

								for (int i = 0; i < Odlamki.Length; i++ ) {
										// Each debris name is a path under Prefab/ and pairs with
										// OdlamkiPoz at the same index, so OdlamkiPoz needs at
										// least as many entries.
										string NazwaPath = "Prefab/"+Odlamki[i];
										var PrefabOdlamka = Resources.Load(NazwaPath, typeof(Transform)) as Transform;
										
										Transform Odlam =  PoolManager.Pools["P"].Spawn(PrefabOdlamka, OdlamkiPoz[i].transform.position, Quaternion.identity );
										
										Vector3 Diff = OdlamkiPoz[i].transform.position - other.gameObject.transform.position;
										Diff = Diff.normalized;
				
										Rigidbody2D Rg = Odlam.GetComponent<Rigidbody2D>();

							// Debris speed scales with Master.OldVel: 200 gives 200 * 2.5 = 500,
							// while 400 gives 400 * 1.8 = 720.
							if (Master.instance.OldVel < 300f) {
								Rg.velocity = new Vector2 (Diff.x, Diff.y) * Master.instance.OldVel * 2.5f;
							}
							else {
								Rg.velocity = new Vector2 (Diff.x, Diff.y) * Master.instance.OldVel * 1.8f;
							}
										
										
										Rg.angularVelocity = Random.Range(-ForceRotationOdlamki, ForceRotationOdlamki);

								}
						}

				}
			}
	}

	}
