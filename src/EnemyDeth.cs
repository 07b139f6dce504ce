using UnityEngine;
using System.Collections;
using PathologicalGames;

public class EnemyDeth : MonoBehaviour
{
	public Animation Anim;
	public bool Juz;
	public bool OnGround;
	public AudioClip AudioStuk;
	public AudioClip[] Krzyk;
	public GameObject obiek;
	int MaxSounds = 0;

	/// <summary>
	/// Runs on every pool spawn, so all per-life state is reset here. Random.Range with ints
	/// excludes 3, so ktoraAnimacja is 1 or 2.
	/// </summary>
	private void OnEnable () {
		int ktoraAnimacja = Random.Range (1, 3);
		if (ktoraAnimacja == 1) {
			Anim.Play ("LotDeth");
		} else if (ktoraAnimacja == 2) {
			Anim.Play ("LotDeth2");
		}
		MaxSounds = 5;
		Juz = false;
		OnGround = false;
		PoolManager.Pools["P"].Despawn (transform, 2.5f);
		StartCoroutine (Poczekaj ());
		if (ExtRandom<bool>.Chance (5, 10)) {
			KrzykF ();
		}
	}
	/// <summary>
	/// Straightening on ground contact is allowed only 0.5 s after spawn.
	/// </summary>
	IEnumerator Poczekaj(){
		yield return new WaitForSeconds (.5f);
		Juz = true;
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.layer == 30) {
			PoolManager.Pools["P"].Despawn (transform);
			Master.instance.PartDymKol = Color.black;
			Master.instance.PartSize = 10;
			Master.instance.PartSpeed = 500;
			PoolManager.Pools["P"].Spawn (ObiektyManager.instance.PartOwca_, transform.position, Quaternion.identity);
		}
	}

	void KrzykF(){
		int krzycz;
		// Never repeats the scream played last across all enemies, since KrzykId lives on Master,
		// unless there is only one scream.
		do{
			krzycz = Random.Range (0,Krzyk.Length);
		}while(krzycz == Master.instance.KrzykId && Krzyk.Length > 1);
		Master.instance.KrzykId = krzycz;
		AudioManager.instance.Audio2S (Krzyk [krzycz], Random.Range (.88f, 1.22f), 1f);
	}
	private void OnCollisionEnter2D (Collision2D other) {
		if (other.gameObject.layer == 8 || other.gameObject.layer == 16) {
			if (Juz && !OnGround) {				
				Wyprostuj ();
			}
			// At most five impact sounds per life, and only while visible and on impacts faster
			// than 100.
			if (MaxSounds > 0 && obiek.GetComponent<Renderer> ().isVisible) {
				if (other.relativeVelocity.magnitude > 100) {
					AudioManager.instance.Audio1S (AudioStuk, Random.Range (0.8f, 1.22f));
					MaxSounds--;
					if (ExtRandom<bool>.Chance (3, 10)) {
						KrzykF ();
					}
				}
			}
		}
	}
	void Wyprostuj(){
		if (OnGround == false) {
			OnGround = true;
			Anim.Play ("Ground");
		}
		transform.localEulerAngles = new Vector3 (0, 0, 0);
	}
}
