/*
 * Listens to the Car_ KillEvent while enabled. On a kill it throws two CzDomek debris pieces at
 * 1.5 times the Kulka's horizontal speed, with an integer upward speed of 50–299 and random spin.
 * DuzyBoom adds a yellow explosion, a sound, either slow motion or camera shake, and physics
 * stones loaded by path. Nuke adds a BombaNuke, bigger particles and a randomly rotated Plamka.
 * Both flags can apply at once.
 */
using UnityEngine;
using PathologicalGames;

public class WozZCzyms : MonoBehaviour
{
    public Car_ CarSkr;
    public bool DuzyBoom = false;
    /// <summary>
    /// Resource paths paired by index with KamSpam spawn points, so KamSpam needs at least as many
    /// entries.
    /// </summary>
    public string[] KamienieFizStr;
    public Transform[] KamSpam;
    public bool Nuke = false;
    // Use this for initialization
    void OnEnable()
    {
        // Paired with the removal in OnDisable, so each enable leaves exactly one handler
        // attached.
        CarSkr.KillEvent += Killed;
    }
    void OnDisable()
    {
        CarSkr.KillEvent -= Killed;
    }
    void Killed(bool isitKill)
    {
        // A false argument does nothing.
        if (isitKill)
        {
           
			Transform tCzDomek = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.CzDomek, transform.position, Quaternion.identity);
			tCzDomek.GetComponent<Rigidbody2D>().velocity = new Vector2(Kulka.instance.GetComponent<Rigidbody2D>().velocity.x * 1.5f, Random.Range(50, 300));
			tCzDomek.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-300, 300);
			Transform tCzDomek2 = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.CzDomek, transform.position, Quaternion.identity);
			tCzDomek2.GetComponent<Rigidbody2D>().velocity = new Vector2(Kulka.instance.GetComponent<Rigidbody2D>().velocity.x * 1.5f, Random.Range(50, 300));
			tCzDomek2.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-300, 300);

			if (DuzyBoom)
			{
				// Picks either slow motion or camera shake for this blast.
				if (ExtRandom<bool>.Chance(50,50))
				{
					Master.instance.SlowMotion(0.3f, 0.1f, 0.1f, 0.25f);
				}else	
				{
					Camera_T.instance.Shake(0.8f, 15);
				}

				// Master's PartKol and PartSize are set just before the particle spawns that
				// follow.
				Master.instance.PartKol = Color.yellow;
				Master.instance.PartSize = 150;
				PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, transform.position, Quaternion.identity);
				PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo2, transform.position, Quaternion.identity);
				AudioManager.instance.Audio3FromString("explo2", UnityEngine.Random.Range(0.29f, 0.52f), 1);

                if (KamienieFizStr != null && KamienieFizStr.Length > 0)
                {
                    for (int i = 0; i < KamienieFizStr.Length; i++)
                    {
                        // Each stone is loaded by its path and thrown like the debris.
                        Transform PrefabWybuh = Resources.Load(KamienieFizStr[i], typeof(Transform)) as Transform;
                        Transform tWybuch = PoolManager.Pools["P"].Spawn(PrefabWybuh, KamSpam[i].position, Quaternion.identity);
                        tWybuch.GetComponent<Rigidbody2D>().velocity = new Vector2(Kulka.instance.GetComponent<Rigidbody2D>().velocity.x * 1.5f, Random.Range(50, 300));
                        tWybuch.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-300, 300);
                    }
                }
			}

			if (Nuke)
			{

				// BSkala and BTime are set on Master right before BombaNuke is spawned.
				Master.instance.BSkala = 500f;
				Master.instance.BTime = 1;
				PoolManager.Pools["P"].Spawn(ObiektyManager.instance.BombaNuke, transform.position, Quaternion.identity);

				Master.instance.PartKol = Color.yellow;
				Master.instance.PartSize = 250;
				PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, transform.position, Quaternion.identity);
				PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo2, transform.position, Quaternion.identity);
				AudioManager.instance.Audio3FromString("explo2", UnityEngine.Random.Range(0.29f, 0.52f), 1);

				// SizePlamka is set before Plamka spawns at z -20, which is then given a random
				// whole-degree rotation of 0–359 about z.
				Master.instance.SizePlamka = 30;
				Transform tPlamka = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.Plamka, new Vector3(transform.position.x, transform.position.y, -20), Quaternion.identity);
				tPlamka.eulerAngles = new Vector3(tPlamka.eulerAngles.x, tPlamka.eulerAngles.y, Random.Range(0, 360));
				// Weights of 70 and 30 choose between slow motion and camera shake.
				if (ExtRandom<bool>.Chance(70, 30))
				{
					Master.instance.SlowMotion(0.3f, 0.1f, 0.1f, 0.25f);
				}
			   else
					{
						Camera_T.instance.Shake(0.8f, 15);
					}
			}


		}
    }
}
