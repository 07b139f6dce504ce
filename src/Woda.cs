/*
 * A water zone: rigidbodies that enter its trigger go into a list, and after each physics step
 * they are pushed upward in proportion to their depth below the Poziom surface, slowed, and turned
 * back toward upright. Entering or leaving plays one of two random splash sounds and spawns a
 * Plusk effect just above the surface. Start loads the splash prefab and sound names and starts
 * the buoyancy loop, then after a few frames and 0.1 s spawns pooled Ludka figures at the spawner
 * points, each linked back to this water; OnDisable despawns them. Bodies on layers 12 and 10 get
 * fixed upward forces instead and set the Camera_T water flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
public class Woda : MonoBehaviour
{

    /// <summary>
    /// Bodies in the water. OnTriggerEnter2D fills it, OnTriggerExit2D removes entries, and the
    /// loop also drops bodies that are missing, inactive or more than 200 units above the surface.
    /// </summary>
    public List<Rigidbody2D> ListaRig;
    public Transform Plusk;
    public Transform Poziom;
    public string[] WodaS;


    /// <summary>
    /// Set by the renderer visibility callbacks. The loop reads it, but any non-empty spawner array
    /// also keeps the loop running.
    /// </summary>
    public bool Widziana = false;
    public Transform[] SamperArm;
    public Transform[] SamperLucz;
    public Transform[] SpamerArmPirat_;
    public List<Transform> Ludki;
    /// <summary>
    /// Buoyancy multiplier in a sawtooth. It starts at 0, is set to 2 on the first step, falls by
    /// deltaTime each step until it is no longer above 1, and is then reset to 2, so lift pulses
    /// about once per second.
    /// </summary>
    float Licz;
    float AngleRig;
    void OnBecameVisible()
    {
        Widziana = true;
    }
    void OnBecameInvisible()
    {
        Widziana = false;
    }
    IEnumerator Start()
    {
        Plusk = Resources.Load("Prefab/Plusk", typeof(Transform)) as Transform;
        WodaS = new string[2];
        WodaS[0] = "woda1";
        WodaS[1] = "woda2";
        ListaRig = new List<Rigidbody2D>();
        StartCoroutine(wWodzie());
        yield return null;
        yield return null;

        
        
        yield return null;

        yield return new WaitForSeconds(0.1f);
        SpamujLudki();
    }
    /// <summary>
    /// Chooses one prefab per spawner array by Master.instance.TempLewelExp. SamperArm gets
    /// Ludka_Arm0 above 2 and otherwise Ludka_0. SamperLucz gets Ludka_Lucz_0 above 4 and otherwise
    /// Ludka_0. SpamerArmPirat_ always gets Ludka_ArmPir. For example, at level 3 the Arm points
    /// get armed figures and the Lucz points get plain ones. Every figure gets WodaSkr set to this
    /// and is added to Ludki.
    /// </summary>
    void SpamujLudki()
    {
        Ludki = new List<Transform>();

        if (SamperArm.Length > 0 && Master.instance.TempLewelExp > 2)
        {
            Transform PrefabL = Resources.Load("Prefab/Ludka_Arm0", typeof(Transform)) as Transform;
            for (int i = 0; i < SamperArm.Length; i++)
            {
                Transform tPref = PoolManager.Pools["P"].Spawn(PrefabL, SamperArm[i].transform.position, SamperArm[i].transform.rotation);
                Ludka ltPref = tPref.GetComponent<Ludka>();
                ltPref.WodaSkr = this;
                Ludki.Add(tPref);
            }
        }

        if (SamperArm.Length > 0 && Master.instance.TempLewelExp <= 2)
        {
            Transform PrefabL = Resources.Load("Prefab/Ludka_0", typeof(Transform)) as Transform;
            for (int i = 0; i < SamperArm.Length; i++)
            {
                Transform tPref = PoolManager.Pools["P"].Spawn(PrefabL, SamperArm[i].transform.position, SamperArm[i].transform.rotation);
                Ludka ltPref = tPref.GetComponent<Ludka>();
                ltPref.WodaSkr = this;
                Ludki.Add(tPref);
            }
        }

        if (SpamerArmPirat_ != null && SpamerArmPirat_.Length > 0)
        {
            Transform PrefabL = Resources.Load("Prefab/Ludka_ArmPir", typeof(Transform)) as Transform;
            for (int i = 0; i < SpamerArmPirat_.Length; i++)
            {
                Transform tPref = PoolManager.Pools["P"].Spawn(PrefabL, SpamerArmPirat_[i].transform.position, SpamerArmPirat_[i].transform.rotation);
                Ludka ltPref = tPref.GetComponent<Ludka>();
                ltPref.WodaSkr = this;
                Ludki.Add(tPref);
            }
        }


        if (SamperLucz.Length > 0 && Master.instance.TempLewelExp > 4)
        {
            Transform PrefabL = Resources.Load("Prefab/Ludka_Lucz_0", typeof(Transform)) as Transform;
            for (int i = 0; i < SamperLucz.Length; i++)
            {
                Transform tPref = PoolManager.Pools["P"].Spawn(PrefabL, SamperLucz[i].transform.position, SamperLucz[i].transform.rotation);
                Ludka ltPref = tPref.GetComponent<Ludka>();
                ltPref.WodaSkr = this;
                Ludki.Add(tPref);
            }
        }

        if (SamperLucz.Length > 0 && Master.instance.TempLewelExp <= 4)
        {
            Transform PrefabL = Resources.Load("Prefab/Ludka_0", typeof(Transform)) as Transform;
            for (int i = 0; i < SamperLucz.Length; i++)
            {
                Transform tPref = PoolManager.Pools["P"].Spawn(PrefabL, SamperLucz[i].transform.position, SamperLucz[i].transform.rotation);
                Ludka ltPref = tPref.GetComponent<Ludka>();
                ltPref.WodaSkr = this;
                Ludki.Add(tPref);
            }
        }


    }
    /// <summary>
    /// Returns to pool "P" each figure that SpamujLudki recorded in Ludki.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < Ludki.Count; i++)
        {
            PoolManager.Pools["P"].Despawn(Ludki[i]);
        }
    }
	/// <summary>
	/// Runs once after every physics step for as long as the coroutine lives.
	/// </summary>
	IEnumerator wWodzie()
	{
        while (true)
		{
           
			yield return new WaitForFixedUpdate();

            if (Licz > 1)
            {
                Licz -= 1 * Time.deltaTime;
            }
            else
            {
                Licz = 2;
            }

            // The single | evaluates every operand. The body runs whenever the water is visible or
            // any spawner array has entries.
            if (Widziana == true | (SpamerArmPirat_ != null && SpamerArmPirat_.Length > 0) | (SamperLucz != null && SamperLucz.Length > 0) | (SamperArm != null && SamperArm.Length > 0))
			{
                for (int i = 0; i < ListaRig.Count; i++)
                {
                    
					if (ListaRig[i] != null  && ListaRig[i].gameObject != null)
					{
                        // hD is positive when the body sits below the surface. Example:
                        // gravityScale 1, mass 2, hD 10 and Licz 2 give an upward force of 40. A
                        // body above the surface gets a negative hD and is pulled down.
                        float hD = Poziom.position.y - ListaRig[i].transform.position.y;

                        if (ListaRig[i].gameObject.layer != 12 && ListaRig[i].gameObject.layer != 10)
                        {
                            // Each step keeps half of the horizontal speed and 90% of the vertical
                            // speed, which acts as heavy water drag.
                            ListaRig[i].velocity = new Vector2(ListaRig[i].velocity.x * 0.5f, ListaRig[i].velocity.y * 0.9f);
                            ListaRig[i].AddForce(new Vector2(0, ListaRig[i].gravityScale * ListaRig[i].mass * hD * Licz), ForceMode2D.Force);

                            AngleRig = ListaRig[i].transform.eulerAngles.z;

                            // Rights the body. An angle of 300 gives an angular velocity of 60,
                            // turning it up toward 360. An angle of 45 gives -55, turning it back
                            // toward 0. Within 10 degrees of upright, the existing spin changes by
                            // 5 per second toward zero.
                            if (AngleRig > 270 && AngleRig < 350)
                            {
                                ListaRig[i].angularVelocity = (360 - AngleRig);
                            }
                            else if (AngleRig > 10 && AngleRig < 270)
                            {
                                ListaRig[i].angularVelocity = (-10 - AngleRig);
                            }
                            else if (ListaRig[i].angularVelocity > 0)
                            {
                                ListaRig[i].angularVelocity -= 5 * Time.deltaTime;
                            }
                            else
                            {
                                ListaRig[i].angularVelocity += 5 * Time.deltaTime;
                            }
                        }
                       
                        // Layers 12 and 10 skip the depth-based lift and drag and get a constant
                        // upward push of 2500 or 10.
                        if (ListaRig[i].gameObject.layer == 12)
                        {
                            ListaRig[i].AddForce(new Vector2(0, 2500), ForceMode2D.Force);
                        }
                        if (ListaRig[i].gameObject.layer == 10)
                        {
                           
                            ListaRig[i].AddForce(new Vector2(0, 10), ForceMode2D.Force);
                        }
                       

						// After each removal, i is decremented so that the element shifted into
						// slot i is not skipped.
						if (!ListaRig[i].gameObject.activeSelf)
						{
							ListaRig.Remove(ListaRig[i]);
							i--;
						}
						else if (hD < -200)
						{
							// A body more than 200 units above the surface leaves the list and
							// clears the camera's centering and water flags.
							if (i < ListaRig.Count)
							{
								ListaRig.Remove(ListaRig[i]);
								i--;
								Camera_T.instance.wycentruj = false;
								Camera_T.instance.Wwodzie = false;
							}
						}
					}
					else
					{
						// Removes null or destroyed entries.
						if (i < ListaRig.Count)
						{
							ListaRig.Remove(ListaRig[i]);
							i--;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Only non-kinematic bodies with mass above 0.01 that are not on layers 1 and 31 splash and
	/// are added. The sound pitch is random in 0.89–1.33, and the splash spawns 15 units above
	/// Poziom at the body's x.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{
		


        if (other.GetComponent<Rigidbody2D>() != null && !other.GetComponent<Rigidbody2D>().isKinematic && other.gameObject.layer != 1 && other.gameObject.layer != 31 && other.gameObject.GetComponent<Rigidbody2D>().mass > 0.01f)
        {

			
				if (ExtRandom<bool>.SplitChance())
				{
					AudioManager.instance.Audio1FromString(WodaS[0], UnityEngine.Random.Range(0.89f, 1.33f), 1);
				}
				else
				{
					AudioManager.instance.Audio1FromString(WodaS[1], UnityEngine.Random.Range(0.89f, 1.33f), 1);
				}

					PoolManager.Pools["P"].Spawn(Plusk, new Vector3(other.gameObject.transform.position.x, Poziom.position.y + 15, Poziom.position.z), Quaternion.identity);
				
				
				// Layer 12 and 10 bodies are added only when they are not already listed, and they
				// switch the camera to water mode. Other bodies are added without a check, so one
				// that re-enters can be listed twice.
				if(other.gameObject.layer == 12 || other.gameObject.layer == 10)
				{
					int ileTechRG = 0;
					for (int i = 0; i < ListaRig.Count; i++)
					{
						if (ListaRig[i] == other.GetComponent<Rigidbody2D>())
						{
							ileTechRG += 1;
						}
					}
					if (ileTechRG > 0)
					{

					}
					else
					{
						ListaRig.Add(other.GetComponent<Rigidbody2D>());
						Camera_T.instance.wycentrujKAm = true;
						Camera_T.instance.Wwodzie = true;
					}

				}else{
					ListaRig.Add(other.GetComponent<Rigidbody2D>());
				}

				


            
        }
    }

    /// <summary>
    /// This check has no layer or mass filter, so any non-kinematic body leaving splashes. Remove
    /// drops only one occurrence.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
		
        if (other.GetComponent<Rigidbody2D>() != null && !other.GetComponent<Rigidbody2D>().isKinematic)
        {
            ListaRig.Remove(other.GetComponent<Rigidbody2D>());
			if (ExtRandom<bool>.SplitChance())
			{
				AudioManager.instance.Audio1FromString(WodaS[0], UnityEngine.Random.Range(0.89f, 1.33f), 1);
			}
			else
			{
				AudioManager.instance.Audio1FromString(WodaS[1], UnityEngine.Random.Range(0.89f, 1.33f), 1);
			}

			PoolManager.Pools["P"].Spawn(Plusk, new Vector3(other.gameObject.transform.position.x, Poziom.position.y + 15, Poziom.position.z), Quaternion.identity);
			if (other.gameObject.layer == 12 | other.gameObject.layer == 10)
			{
				Camera_T.instance.wycentrujKAm = false;
				Camera_T.instance.Wwodzie = false;
			}
        }
    }
}
