/*
 * Paces a runner through its Kon against the camera and, when it leaves the left edge, moves it
 * back into view instead of despawning it. OnEnable picks a per-spawn speed offset, RandomLiczba,
 * and starts WPetli. Every 0.1 s, WPetli starts the runner at half speed once it is near the
 * player, then calls MojUpdate, which stops, slows or restarts it by its screen x fraction. Car_'s
 * KillEvent feeds Killed, and DZwiekCoJAkisCZas plays distance-scaled random sounds when Dzwieki
 * is filled.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Run_Boss : MonoBehaviour 
{
	public Kon KonSkr;
	public RigSpawnSetup RigSpawnSetupSkr;
	public Car_ CarSkr;
	public LayerMask Ground;
	float RandomLiczba;

	public float SetMaxSpeed = 200.0f;
	public float MaxSpeed = 200.0f;

	public float OdlOdKtorejWidzi = 50.0f;


	public float KiedyZwalNaEkj = 0.4f;
	public float MocZwalnianiaa = 10.0f;
	public float KiedyZatrzymac = 1.0f;
	public float MinSpeed = 100.0f;

	public bool Start = false;

	public string[] Dzwieki;

	public bool HitParticle;
	public Transform HitPartTrans;

	void OnEnable()
	{
		// Integer Random.Range excludes the upper bound, so the offset is a whole number from -20
		// to 19.
		RandomLiczba = Random.Range(-20, 20);
		MaxSpeed = SetMaxSpeed;
		Start = false;

		StartCoroutine(WPetli());

		CarSkr.KillEvent += Killed;

		if(Dzwieki != null)
		{
			if(Dzwieki.Length > 0)
				StartCoroutine(DZwiekCoJAkisCZas());
		}
	}

	void OnDisable()
	{
		CarSkr.KillEvent -= Killed;
	}
	
	void Killed(bool isitKill)
	{
		if(isitKill)
			Master.instance.Wozy.Remove(transform.parent);

		if(!isitKill)
		{
			if(HitParticle)
			{
				Master.instance.PartKol = Master.instance.Brazowy;
				Master.instance.PartSize = 10.0f;
				PoolManager.Pools["P"].Spawn (ObiektyManager.instance.PartiklePExplo2, HitPartTrans.transform.position,  Quaternion.identity);
			}

			// A non-kill hit restores full speed, SetMaxSpeed plus the offset, undoing any
			// braking.
			MaxSpeed = SetMaxSpeed + RandomLiczba;
			KonSkr.Speed = MaxSpeed;

			if(KonSkr.Anim != null)
				KonSkr.Anim.SetBool("Run", true);
			
			if(Start == false)
				Start = true;
			
		}
	}
	
	IEnumerator WPetli()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.1f);
			if(Master.instance.Player != null)
			{
				if(KonSkr.trans.position.x < Master.instance.Player.position.x + OdlOdKtorejWidzi && Start == false)
				{
					MaxSpeed = SetMaxSpeed + RandomLiczba;
					KonSkr.Speed = MaxSpeed / 2.0f;
					
					if(KonSkr.Anim != null)
						KonSkr.Anim.SetBool("Run", true);
					
					Start = true;
				}

				if(Start == true && MaxSpeed > 50 && KonSkr.Speed > 0)
				{
					MaxSpeed -= 0.5f;
				}
			}
			
			if(Start)
				MojUpdate();
		}
	}
	
	void MojUpdate()
	{
		Vector2 screenPos = Master.instance.Kamera2d.WorldToScreenPoint(KonSkr.trans.position);
		
		float EkranPoz = screenPos.x / Screen.width;
		if(EkranPoz > KiedyZatrzymac && KonSkr.Speed != 0)
		{
			KonSkr.Speed = 0.0f;
			if(KonSkr.Anim != null)
				KonSkr.Anim.SetBool("Run", false);
		}

		// Between KiedyZwalNaEkj and KiedyZatrzymac, the cap drops by MocZwalnianiaa every 0.1 s
		// while it is above MinSpeed. With the defaults 0.4, 1.0, 10 and 100, a runner at 200
		// reaches 100 after 10 ticks. The check comes before the subtraction, so with other steps
		// it can end below MinSpeed.
		if(EkranPoz > KiedyZwalNaEkj && EkranPoz < KiedyZatrzymac && KonSkr.Speed != 0 && MaxSpeed > MinSpeed)
		{
			MaxSpeed -= MocZwalnianiaa;
			KonSkr.Speed = MaxSpeed;
		}
		
		// Left of 20% of the screen the runner returns to full speed, which undoes both braking
		// steps.
		if(EkranPoz < 0.2f)
		{
			MaxSpeed = SetMaxSpeed + RandomLiczba;
			KonSkr.Speed = MaxSpeed;
			if(KonSkr.Anim != null)
				KonSkr.Anim.SetBool("Run", true);
		}
		
		if(EkranPoz < -0.1f)
		{
			// Killed(true) removes the parent from Master.instance.Wozy. The rig pose is then
			// reset, and MaxSpeed is reseeded from twice Kulka's current x velocity.
			Killed(true);
			MaxSpeed = Kulka.instance.GetComponent<Rigidbody2D>().velocity.x * 2.0f  + RandomLiczba;
			RigSpawnSetupSkr.Resetuj();

			Transform trans = RigSpawnSetupSkr.transform.parent;
			// Viewport (0,1) is the camera's top-left corner. The loop climbs in 100-unit steps
			// until the point is outside Ground, so the runner reappears above any terrain there.
			Vector3 tempPos = Master.instance.Kamera2d.ViewportToWorldPoint(new Vector3(0.0f, 1.0f, 0.0f));

			bool szukaj = true;

			while(szukaj == true)
			{
				bool wZiemi = Physics2D.OverlapPoint(tempPos, Ground);
				
				if(wZiemi == true)
					tempPos = new Vector3(tempPos.x,tempPos.y + 100, tempPos.z);
				if(wZiemi == false)
					szukaj = false;
			}

			// Only x and y are taken from the found point; the parent keeps its own z.
			trans.position = new Vector3(tempPos.x, tempPos.y, trans.position.z);
		}
	}

	IEnumerator DZwiekCoJAkisCZas()
	{
		while(true)
		{
			// Integer Random.Range(2, 8) waits a whole number of seconds from 2 to 7.
			yield return new WaitForSeconds(Random.Range(2, 8));

			if(Dzwieki != null)
				if(ExtRandom<int>.Chance(30, 70))
				{
					// Volume is 100/distance capped at 1, so 400 units away plays at 0.25. The
					// pitch is lowered to 0.69–0.82.
					float Volume = 100.0f / ObiektyManager.instance.OdlegloscOdP(KonSkr.trans.position);
					Volume = (Volume > 1) ? 1 : Volume;
					AudioManager.instance.Audio1FromString(Dzwieki[Random.Range(0, Dzwieki.Length)], Random.Range(0.69f, 0.82f), Volume);
				}
		}
	}
}
