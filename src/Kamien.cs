/*
 * Breaks a static stone when the ball or a qualifying obstacle enters its trigger. It spawns a
 * physical stone prefab and particles from the "P" pool and throws the new stone at a speed based
 * on Master.OldVel, then hides the static visual through Zerwany. Start has to load the prefab
 * before any break happens. Colour, size and speed settings go through shared Master fields
 * written right before each particle spawn.
 */
using UnityEngine;
using System;
using PathologicalGames;

public class Kamien : MonoBehaviour {

    public string NazwaKamienia = "KamienFiz";
    public string Dzwiek = "derbis2";
    public GameObject DoWylaczenia;
    public Transform KamienObj;
    public float SilaOdrzut = 80f;
    public Color KolorPartik = Color.grey;

    public bool Puch = false;
    public bool Liscie = false;
    public float PuchSize = 14f;
    public float PuchSpeed = 1500f;
    public Transform PuchCel;

    public Transform Srodek = null;

	// Use this for initialization
	void Start () {
        string KamStr = "Prefab/" + NazwaKamienia;
        // Loaded from Resources/Prefab/<NazwaKamienia>; this is the physical piece spawned when
        // the stone breaks.
        KamienObj = Resources.Load(KamStr, typeof(Transform)) as Transform;
	}

    void Zerwany()
    {
        // Turns off this trigger collider, so the stone breaks only once until something turns the
        // collider back on. The position is also passed to Master.ZliczanieDestuction.
        Camera_T.instance.Shake(0.5f, 3.5f);
        AudioManager.instance.Audio1FromString(Dzwiek, UnityEngine.Random.Range(0.78f, 1.22f), 1f);
        GetComponent<Collider2D>().enabled = false;
        DoWylaczenia.SetActive(false);
        Master.instance.ZliczanieDestuction(transform.position);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 10 || other.gameObject.layer == 12)      // KULKA
        {
            // DoWylaczenia is still active only when the stone has not yet broken.
            if (DoWylaczenia.activeSelf)
            {
                Transform Kam = null;
                // Srodek, when assigned, gives the spawn point of the broken piece instead of the
                // stone's pivot.
                if (Srodek == null)
                {
                    Kam = PoolManager.Pools["P"].Spawn(KamienObj, transform.position, Quaternion.identity);
                }
                else
                {
                    Kam = PoolManager.Pools["P"].Spawn(KamienObj, Srodek.position, Quaternion.identity);
                }

                Master.instance.PartKol = KolorPartik;
                Master.instance.PartSize = 15f;
                PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartStone_, transform.position, Quaternion.identity);
                PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo, transform.position, Quaternion.identity);

                // Puch and Liscie overwrite PartSize with PuchSize only after the stone particles
                // above were spawned with size 15, and both spawn at PuchCel, which must be
                // assigned when either flag is on.
                if (Puch)
                {
                    Master.instance.PartSize = PuchSize;
                    Master.instance.PartSpeed = PuchSpeed;
                    Master.instance.PartDymKol = KolorPartik;
                    PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartOwca_, PuchCel.position, Quaternion.identity);
                }
                if (Liscie)
                {
                    Master.instance.PartSize = PuchSize;
                    Master.instance.PartSpeed = PuchSpeed;
                    Master.instance.PartDymKol = KolorPartik;
                    PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PExploLiscie, PuchCel.position, Quaternion.identity);
                }

                Vector3 KulkaVel = Kulka.instance.GetComponent<Rigidbody2D>().velocity.normalized;

                Rigidbody2D KamRb = Kam.GetComponent<Rigidbody2D>();

                // Throw speed is OldVel times 2.5 below 300 and times 1.8 from 300 up. For
                // example, OldVel 200 gives 500 and OldVel 400 gives 720, always along the ball's
                // direction of travel.
                if (Master.instance.OldVel < 300)
                {
                    KamRb.velocity = new Vector2(KulkaVel.x, KulkaVel.y) * Master.instance.OldVel * 2.50f;
                }
                else
                {
                    KamRb.velocity = new Vector2(KulkaVel.x, KulkaVel.y) * Master.instance.OldVel * 1.8f;
                }
                if (other.gameObject.layer == 10 || other.gameObject.layer == 12)
                {
                    // The ball is pushed back by SilaOdrzut against its direction of travel only
                    // while its horizontal speed is above 80.
                    if (Kulka.instance.GetComponent<Rigidbody2D>().velocity.x > 80)
                    {
                        Kulka.instance.GetComponent<Rigidbody2D>().AddForce(-KulkaVel * SilaOdrzut, ForceMode2D.Impulse);
                    }
                }

                // The integer overload of Random.Range excludes the upper bound, so the spin is
                // between -600 and 599.
                KamRb.angularVelocity = UnityEngine.Random.Range(-600, 600);

                Zerwany();
            }
        }
        else if (other.gameObject.layer == 22 || other.gameObject.layer == 24 && (other.gameObject.tag == "N" || other.gameObject.tag == "Player")) // Na lub N (przeszkody kulki)
        {
            Transform Kam = PoolManager.Pools["P"].Spawn(KamienObj, transform.position, Quaternion.identity);

            Master.instance.PartKol = KolorPartik;
            Master.instance.PartSize = 15f;
            PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartStone_, transform.position, Quaternion.identity);
            PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo, transform.position, Quaternion.identity);


            // The piece flies away from the obstacle's centre and not along the ball's path; the
            // speed rule is the same as above.
            Vector3 dirr = transform.position - other.gameObject.transform.position;
            dirr = dirr.normalized;

            Rigidbody2D KamRb = Kam.GetComponent<Rigidbody2D>();


            if (Master.instance.OldVel < 300)
            {
                KamRb.velocity = new Vector2(dirr.x, dirr.y) * Master.instance.OldVel * 2.50f;
            }
            else
            {
                KamRb.velocity = new Vector2(dirr.x, dirr.y) * Master.instance.OldVel * 1.8f;
            }

            if (Liscie)
            {
                Master.instance.PartSize = PuchSize;
                Master.instance.PartSpeed = PuchSpeed;
                Master.instance.PartDymKol = KolorPartik;
                PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PExploLiscie, PuchCel.position, Quaternion.identity);
            }

            // A "G" tag can only get here from layer 22, since layer 24 needs tag N or Player. The
            // Cpack1 prefab spawns 20 units above the broken piece at z -10.
            if (other.gameObject.tag == "G")
            {
                Transform Cpak = Resources.Load("Prefab/Cpack1", typeof(Transform)) as Transform;
                PoolManager.Pools["P"].Spawn(Cpak, new Vector3(Kam.transform.position.x, (Kam.transform.position.y + 20f), -10f), Quaternion.identity);
            }

            KamRb.angularVelocity = UnityEngine.Random.Range(-600, 600);

            Zerwany();
        }

    }

}
