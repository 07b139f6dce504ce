/*
 * Breaks a building once when an object on layer 10, 12 or 22 enters its trigger: it plays
 * explosion effects, spawns two pooled debris pieces and swaps DoWylaczenia for DoWlaczenia.
 */
using UnityEngine;
using PathologicalGames;

public class Domek : MonoBehaviour {
public GameObject DoWylaczenia;
	public GameObject DoWlaczenia;
	public Transform ExploCel;

	void OnEnable()
	{
	}

	void OnTriggerEnter2D(Collider2D other)
	{

	if (other.gameObject.layer == 10 || other.gameObject.layer == 12 || other.gameObject.layer == 22)
			{

			
					Master.instance.PartDymKol = Color.grey;
			
			if(ExtRandom<bool>.Chance(20, 80))
				{
	
				Master.instance.SlowMotion(0.1f, 0.1f, 0.01f,0.25f);			}
			
		

				PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo2, ExploCel.position, Quaternion.identity);
				Camera_T.instance.Shake(0.5f,5.5f );
				AudioManager.instance.Audio3FromString ("explo1",  UnityEngine.Random.Range(0.89f,1.22f), 1f);


Transform czesc1 = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.CzDomek, ExploCel.position, Quaternion.identity);

// The first piece takes the Kulka velocity scaled by 1.5; the second gets a random x from the int
// Range overload, 200 to 499, and an upward 300.
czesc1.GetComponent<Rigidbody2D>().velocity =Kulka.instance.GetComponent<Rigidbody2D>().velocity*1.5f;

		czesc1.GetComponent<Rigidbody2D>().angularVelocity= UnityEngine.Random.Range(-300,300);		



		Transform czesc2 = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.CzDomek, ExploCel.position, Quaternion.identity);
		czesc2.GetComponent<Rigidbody2D>().velocity =new Vector2(UnityEngine.Random.Range(200,500),300);

		czesc2.GetComponent<Rigidbody2D>().angularVelocity= UnityEngine.Random.Range(-300,300);		

			
			DoWylaczenia.gameObject.SetActive(false);
			// Disabling the collider stops further triggers, so the explosion runs once until
			// something enables it again.
			gameObject.GetComponent<Collider2D>().enabled=false;
			DoWlaczenia.gameObject.SetActive(true);


			}
	}

}
