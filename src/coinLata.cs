/*
 * Flies a pooled coin toward Kulka.instance, or toward the camera target when there is none. Once
 * within 5 units it applies its reward and despawns to pool "P". OnSpawned reads Rodzaj and
 * KasaDoPRzekaz from Master.instance and shows the matching sprite.
 */
using UnityEngine;
using PathologicalGames;
public class coinLata : MonoBehaviour 
{
	public Transform trans;

	public float skala0;
	public float skala1;
	public float skala2;

	public float Odl;

	float y;
	float vel;
	float x;
	float vel2;
	float temX;
	float TimeN;

	public int KasaDoPRzekaz;

	public int Rodzaj;
	public GameObject[] Sprajty;

	void Awake()
	{
		trans = transform;
	}
	void OnSpawned()
	{
		TimeN = 0;

		skala0 = 0;
		skala1 = 0f;
		skala2 = 0.1f;
		
		y = transform.position.y;
		x = transform.position.x;
		temX = transform.position.x;
		
		skala1 = 0f;
		Odl = 10000;
		Rodzaj = Master.instance.RodzajZebr;
		KasaDoPRzekaz = Master.instance.PodajMonety;
		Ktory();
	}
	void Ktory()
	{
		// Only Rodzaj 0 and 1 toggle the sprites. Any other value leaves them as the previous use
		// set them.
		if(Rodzaj == 0)
		{
			Sprajty[0].SetActive(true);
			Sprajty[1].SetActive(false);
		}
		else if(Rodzaj == 1)
		{
			Sprajty[0].SetActive(false);
			Sprajty[1].SetActive(true);
		}
	}
	void LateUpdate () 
	{
		// The x Lerp factor reaches 1 after 0.25 s. The SmoothDamp time drops from 0.1 to about
		// 0.004 in about 0.1 s, and TimeN adds 100 per second to the blend rate.
		skala0 += 4  * Time.deltaTime;
		if(skala1 > 0)
			skala1 -= 4  * Time.deltaTime;
		if(skala2 > 0.004f)
		skala2 -= 1  * Time.deltaTime;

		TimeN += 100 * Time.deltaTime;

		Vector3 newpos;

		//Poruszam siw stonę:
		if(Kulka.instance != null)
			newpos = Kulka.instance.trans.position;
		else
			newpos = Camera_T.instance.target.position;

		temX = Mathf.Lerp(trans.position.x, newpos.x, skala0);

		y = Mathf.SmoothDamp(y, newpos.y + skala1, ref vel, skala2);
		x = Mathf.SmoothDamp(x, temX, ref vel2, skala2);

		trans.position = Vector3.Lerp(trans.position, new Vector3(x, y, 0), (10 + TimeN)* Time.deltaTime);

		//usuwanie monety:
		Odl = Vector2.Distance(trans.position, newpos);
		if(Odl < 5)
		{
			KtoryRodzaj();
			PoolManager.Pools["P"].Despawn(trans);
		}
	}
	void KtoryRodzaj()
	{
		// Rodzaj 0 credits coins. Rodzaj 1 credits nothing and instead calls AddSpeed when Kulka
		// exists.
		if(Rodzaj == 0)
		{
			PlayerManager.instance.CoinCollected += KasaDoPRzekaz;
		}
		else if(Rodzaj == 1)
		{
			if(Kulka.instance != null)
				Kulka.instance.AddSpeed();
			AudioManager.instance.Audio2FromString("CoinColect", Master.instance.PiczCoin, 1);
		}
	}

}
