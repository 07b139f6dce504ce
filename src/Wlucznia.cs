/*
 * Drives a pooled projectile. FixedUpdate turns it to face its velocity, and OnTriggerEnter2D
 * despawns it on contact and plays the matching effects. Hits on layers 16 or 8 leave a stuck
 * copy, a TopurMina, particles or lava, depending on the Topur, Butelka and Beczka flags. Those
 * effects play only when the hit object has no Rigidbody2D. Hits on layer 11 reduce PlayerManager
 * life by Moc, attach a stuck copy to the hit object and knock Kulka back; damage is skipped while
 * Kulka's Rozwalacz is set.
 */
using UnityEngine;

using System.Collections;
using PathologicalGames;

public class Wlucznia : MonoBehaviour {
    private Transform trans;
    private Rigidbody2D Rig;
    public bool Stop;

    public string WbicieDzwiek = "ArrowWbicie";
    public float Czas = 1;
    public float Moc = .5f;
   
    public Color mojKolor = Color.green;
    public bool Poczekaj;
    public Transform WluczniaAnim;
    public LayerMask GroundLayer;
    public LayerMask PlayerLayer;
    public string[] DZwieki;
    public bool Topur;
    public Transform TopurMina;
    public bool Butelka;
	public bool Beczka;
	public Transform LawaKuka;
    void OnEnable()
    {

    }


    void Start()
    {
        trans = transform;
        Rig = GetComponent<Rigidbody2D>();



    }



    void OnSpawned()
    {
        // Each spawn schedules its own despawn Czas seconds later, so a projectile that hits
        // nothing still returns to the pool.
        PoolManager.Pools["P"].Despawn(transform, Czas);
        Stop = false;
    }


    IEnumerator StartWlucznia()
    {
        Poczekaj = true;
        yield return new WaitForSeconds(0.5f);
        Poczekaj = true;
    }




    void FixedUpdate()
    {
        if (!Topur)
        {
            // Rotation is the velocity's atan2 plus 90 degrees, so velocity (10, 0) gives a
            // rotation of 90; Topur projectiles are not re-aimed.
            var direction = new Vector3(Rig.velocity.x, Rig.velocity.y, 0);
            float angle = Mathf.Atan2(  direction.y, direction.x) * Mathf.Rad2Deg;
            Rig.rotation = angle + 90;
           

        }
    }

    void PlayDZwiek()
    {
        
        if (DZwieki != null && DZwieki.Length > 0)
        {

            // Volume is 100 divided by the OdlegloscOdP distance, capped at 1, so a distance of 50
            // gives 1 and a distance of 400 gives 0.25.
            float vol = 100f / ObiektyManager.instance.OdlegloscOdP(trans.position);
            vol = vol>1?1:vol;
            AudioManager.instance.Audio1FromString(DZwieki[Random.Range(0, DZwieki.Length)], Random.Range(0.89f, 1.22f), vol);

        }
    }

    void WlaczPartikle()
    {
        Master.instance.PartKol = mojKolor;
        Master.instance.PartSize = 10;
        PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartStone_, transform.position, Quaternion.identity);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Contacts are ignored while the GameObject is inactive.
        if (gameObject.activeSelf)
        {
            if (other.gameObject.layer == 16 || other.gameObject.layer == 8)

            {
                PoolManager.Pools["P"].Despawn(trans);
                // When the hit object has a Rigidbody2D, the projectile just disappears without
                // effects.
                if (other.gameObject.GetComponent<Rigidbody2D>() == null)
                {
                    // A plain projectile, neither Topur nor Butelka, leaves a pooled WluczniaAnim
                    // at its impact position and rotation.
                    if (!Topur && !Butelka)
                    {
                        PoolManager.Pools["P"].Spawn(WluczniaAnim, trans.position, trans.rotation);

                        AudioManager.instance.Audio1FromString(AudioKontener.instance.StrzałaWbita, Random.Range(0.87f, 1.34f), 1);
                    }

                    if (Topur)
                    {
                        float vol = 100f / ObiektyManager.instance.OdlegloscOdP(trans.position);
                        vol = vol > 1 ? 1 : vol;
                        AudioManager.instance.Audio1FromString("U4", Random.Range(0.89f, 1.22f), vol);
                        PoolManager.Pools["P"].Spawn(TopurMina, trans.position, trans.rotation);
                    }

                    if (Butelka)
                    {
                        WlaczPartikle();
                    }
					PlayDZwiek();

						if(Beczka){	
								// Beczka reloads LawaKuka from Resources on every hit, replacing
								// the field's value.
								LawaKuka=Resources.Load("Prefab/LawaKuka", typeof(Transform)) as Transform; 
                        PoolManager.Pools["P"].Spawn(LawaKuka, trans.position, trans.rotation);
						WlaczPartikle();
						}

                }


            }
            else
                if (other.gameObject.layer == 11)
                {
                    Stop = true;
                    PoolManager.Pools["P"].Despawn(trans);
                    // The stuck copy is instantiated rather than pooled and parented to the hit
                    // object; dividing its local position by 1.7 pulls it toward the parent's
                    // origin, so (3.4, 1.7) becomes (2, 1).
                    if (!Butelka && !Kulka.instance.Rozwalacz)
                    {
                        Transform WluczniaAnimStick = Instantiate(WluczniaAnim, trans.position, trans.rotation);
                        WluczniaAnimStick.parent = other.gameObject.transform;
                        WluczniaAnimStick.transform.localPosition = new Vector3(WluczniaAnimStick.transform.localPosition.x / 1.7f, WluczniaAnimStick.transform.localPosition.y / 1.7f, WluczniaAnimStick.transform.localPosition.z);
                    }
                    if (!Kulka.instance.Rozwalacz)
                    {
                        AudioManager.instance.Audio1FromString(AudioKontener.instance.WbicieWCialao, Random.Range(0.87f, 1.34f), 1);
                        AudioManager.instance.Audio2StringArrayRand(AudioKontener.instance.RykSmoka, Random.Range(0.89f, 1.22f), 0.7f);
                        // Damage, shake and sounds are skipped while Kulka's Rozwalacz is set.
                        PlayerManager.instance.Life -= Moc;
                        Camera_T.instance.Shake(0.5f, 5);
                    }
                    Vector3 kierunek = other.gameObject.transform.position - trans.position;

                    kierunek = kierunek.normalized;

                    if (Kulka.instance != null)
                    {
                        // The knockback impulse is (-0.3, direction.y) times 100, so a normalized
                        // direction with y of 0.6 gives (-30, 60).
                        Kulka.instance.GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.3f, kierunek.y) * 100, ForceMode2D.Impulse);
                    }
                    if (Topur)
                    {
                        float vol = 100f / ObiektyManager.instance.OdlegloscOdP(trans.position);
                        vol = vol > 1 ? 1 : vol;
                        AudioManager.instance.Audio1FromString("U4", Random.Range(0.89f, 1.22f), vol);
                    }
                    if (Butelka)
                    {
                        Transform wybuch = Resources.Load("Prefab/Expl", typeof(Transform)) as Transform;
                        PoolManager.Pools["P"].Spawn(wybuch, transform.position, Quaternion.identity);
                        WlaczPartikle();
                    }
                    // Rozwalacz still gets particles even though the damage was skipped.
                    if (Kulka.instance.Rozwalacz)
                    {
                        WlaczPartikle();
                    }
                    PlayDZwiek();
                }

        }

    }
}
