/*
 * Paces a pooled runner, through its Kon, relative to the player and the camera. Every 0.1 s,
 * WPetli starts it once it is within OdlOdKtorejWidzi of the player's x, lowers MaxSpeed by 0.5
 * per tick while above 50 and moving, and calls MojUpdate. MojUpdate stops the runner past 80% of
 * screen width, restarts it left of 50%, and despawns its parent once it is off the left edge.
 * Car_'s KillEvent feeds Killed: true removes it from Master.instance.Wozy, and false restarts it
 * at MaxSpeed.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Run_ : MonoBehaviour 
{
	public Kon KonSkr;
	public RigSpawnSetup RigSpawnSetupSkr;
	public Car_ CarSkr;

	public float SetMaxSpeed = 200.0f;
	public float MaxSpeed = 200.0f;

	public float OdlOdKtorejWidzi = 50.0f;

	public bool Start = false;

	void OnEnable()
	{
		MaxSpeed = SetMaxSpeed;
		Start = false;

		StartCoroutine(WPetli());

		CarSkr.KillEvent += Killed;
	}

	/// <summary>
	/// Unsubscribing here keeps a reused pooled object from adding a second handler on its next
	/// OnEnable.
	/// </summary>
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
			KonSkr.Speed = MaxSpeed;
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
				if(KonSkr.trans.position.x < Master.instance.Player.position.x + OdlOdKtorejWidzi)
				{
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
		if(EkranPoz > 0.8f && KonSkr.Speed != 0)
		{
			KonSkr.Speed = 0.0f;
			KonSkr.Anim.SetBool("Run", false);
		}

		if(EkranPoz < 0.5f)
		{
			KonSkr.Speed = MaxSpeed;
			KonSkr.Anim.SetBool("Run", true);
		}

		if(EkranPoz < -0.1f)
		{
			Killed(true);

			PoolManager.Pools["P"].Despawn(transform.parent);
		}
	}
}
