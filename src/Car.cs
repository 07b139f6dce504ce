/*
 * Controls a pooled enemy carriage that rolls alongside the player, tilts with the ground and
 * breaks apart when its life runs out. On each spawn, OnSpawned resets life and the health bar and
 * starts WPetli. Every half second WPetli removes the carriage when it falls too far behind,
 * passes the end position or sinks into ground, and halts it when the Sprawdzacz point touches
 * ground. Run switches the carriage into chase mode, where PoczekajChwile keeps resetting Speed
 * from Master.instance.OldVel and the camera view. Hits arrive through OnTriggerEnter2D into
 * Dostal, which lowers Life and either calls Zabij or starts DostalE, a 0.8 second knock-up during
 * which Update stops driving velocity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using PathologicalGames;

/// <summary>
/// Pooled enemy carriage. Update drives only horizontal velocity toward Speed, and gravity and
/// physics keep the vertical part. A boss adds to Master.instance.IloscBosowNaScenie on spawn and
/// subtracts from it in Zabij and Usun.
/// </summary>
public class Car : MonoBehaviour
{

    public float Life;
    public Armia ArmiaSkr;
    public Demage DemageSkr;

    public float LifeSetup = 100;
    public Transform[] Obiekty;
    public Transform[] Kola;
    public float AngleForce = 150;
    public LayerMask PodlozeMAska;
    public Transform trans;
    public Prel PrelSkr;
    /// <summary>
    /// True during the DostalE knock-up. While it is set, Update leaves velocity to physics and
    /// OnTriggerEnter2D ignores further hits.
    /// </summary>
    public bool hit;
    /// <summary>
    /// Vel, Vel1 and Vel2 are the velocity state that SmoothDamp and SmoothDampAngle carry between
    /// frames for AngleSmoth, AngleSmoth1 and SpeedSmoth.
    /// </summary>
    private float Vel;
    private float AngleSmoth;
    private float Angle;
    private float Vel1;
    private float AngleSmoth1;
    private float Angle1;
    private float Vel2;
    private float SpeedSmoth;
    public GameObject Wykrywacz;
    public LayerMask whatIsGround;
    public Animator Anim;
    public float SpeedT;
    /// <summary>
    /// Setting Speed also switches the Run animation and the hoof audio, and only an exact zero
    /// turns both off. Update eases the real horizontal velocity toward this value instead of
    /// jumping to it.
    /// </summary>
    public float Speed
    {
        get
        {
            return SpeedT;
        }
        set
        {
            SpeedT = value;
            if (value == 0)
            {
                Anim.SetBool("Run", false);
                KonAudio.enabled = false;
            }
            else
            {
                Anim.SetBool("Run", true);
                KonAudio.enabled = true;
            }

        }

    }
    public float AngleRig;
    public float Obrot;
    public AudioSource KonAudio;
    public bool KonGroundT;
    /// <summary>
    /// Mutes the hoof audio while the carriage is off the ground. GroundCheck2 writes it only when
    /// the value changes.
    /// </summary>
    public bool KonGround
    {
        get
        {
            return KonGroundT;
        }
        set
        {
            KonGroundT = value;
            if (!KonGroundT)
            {
                KonAudio.mute = true;
            }
            else
            {
                KonAudio.mute = false;
            }
        }
    }
    public Transform Sprawdzacz;

    public bool Boss;

    void Awake()
    {
        trans = transform;
    }

    /// <summary>
    /// Tags the object and sets Speed to zero, which also stops the run animation and hoof audio.
    /// </summary>
    IEnumerator Start()
    {
        gameObject.tag = "Car";
        Speed = 0;
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// The pool calls this on each spawn, so everything a previous life changed (hit, collider,
    /// health bar, Life, Speed, the detector) is put back here.
    /// </summary>
    void OnSpawned()
    {
        hit = false;
        GetComponent<Collider2D>().enabled = true;
        PrelSkr.gameObject.SetActive(false);
        Life = LifeSetup;
        Speed = 0;
        Wykrywacz.SetActive(true);
        // WPetli checks gameObject.activeSelf on each pass, so the loop ends once the carriage is
        // despawned.
        StartCoroutine(WPetli());
        if (Boss)
        {
            Master.instance.IloscBosowNaScenie++;
            StartCoroutine(AtakArmi());
        }
        if (DemageSkr != null)
        {
            DemageSkr.Resetuj();
        }
    }
    IEnumerator WPetli()
    {
        while (gameObject.activeSelf)
        {
            yield return new WaitForSeconds(0.5f);
            if (Master.instance.Player != null)
            {
                // A carriage more than 300 units behind the player is removed. A boss is instead
                // moved to the world point of the camera's top-left viewport corner, so it stays
                // in the fight.
                if (trans.position.x < Master.instance.Player.position.x - 300)
                {
                    if (!Boss)
                    {
                        Usun();
                    }
                    else
                    {
                        Vector3 NaEkranie = Master.instance.Kamera2d.ViewportToWorldPoint(new Vector3(0, 1, 0));
                        trans.position = new Vector3(NaEkranie.x, NaEkranie.y, trans.position.z);
                        print("!!!!!!!!!!!!!!!!!!!!!!!!!!!" + NaEkranie);
                    }
                }
                // Anything within 20 units of PozKoniec.x is removed; for example, x = 981 is
                // removed when PozKoniec.x is 1000.
                if (trans.position.x > Master.instance.PozKoniec.x - 20)
                {
                    Usun();
                }
            }

            // A carriage that should be moving (Speed above 1) but has horizontal velocity under
            // 50 is tested for its pivot lying inside ground. If it does, the carriage counts as
            // buried and is removed.
            if (GetComponent<Rigidbody2D>().velocity.x < 50 && Speed > 1)
            {

                bool KolDown = Physics2D.OverlapPoint(trans.position, whatIsGround);
                if (KolDown)
                {
                    print("POD ZIEMIA");
                    Usun();
                }
            }

            // Ground at the Sprawdzacz point halts the carriage by setting Speed to zero. In chase
            // mode, PoczekajChwile sets Speed again on its next tick.
            bool KolPrzed = Physics2D.OverlapPoint(Sprawdzacz.position, whatIsGround);
            if (KolPrzed)
            {
                Speed = 0;

            }
        }
    }
    /// <summary>
    /// Every 3 seconds the boss calls ArmiaSkr.Atak, skipping the call while Kulka.instance is
    /// null. The loop itself has no exit condition.
    /// </summary>
    IEnumerator AtakArmi()
    {
        while (true)
        {
            yield return new WaitForSeconds(3f);
            if (Kulka.instance != null)
            {
                ArmiaSkr.Atak();
            }

        }
    }
    /// <summary>
    /// GroundCheck2 runs first each frame to tilt Obiekty[1] and update KonGround. Velocity is then
    /// eased toward Speed over 0.5 seconds, except while hit is set, so the DostalE launch velocity
    /// is not overwritten.
    /// </summary>
    void Update()
    {
        GroundCheck2();
        if (!hit)
        {
            SpeedSmoth = Mathf.SmoothDamp(SpeedSmoth, Speed, ref Vel2, 0.5f);
            GetComponent<Rigidbody2D>().velocity = new Vector2(SpeedSmoth, GetComponent<Rigidbody2D>().velocity.y);
        }
        AngleRig = trans.eulerAngles.z;
        // Obrot picks a corrective spin from the body's z angle: between 45 and 180 degrees it is
        // 1, between 180 and 315 it is -1, and otherwise 0. Tilts of up to 45 degrees either way
        // therefore get no correction. For example, a roll to 60 degrees gives Obrot 1, and
        // FixedUpdate then takes AngleForce off the angular velocity each physics step.
        if (AngleRig > 45 && AngleRig < 180)
        {
            Obrot = 1;
        }
        else if (AngleRig > 180 && AngleRig < 315)
        {
            Obrot = -1;
        }
        else
        {
            Obrot = 0;
        }
        // Wheels spin in proportion to horizontal velocity. At 100 units per second, each wheel
        // turns 400 degrees per second in negative z.
        float Moment = GetComponent<Rigidbody2D>().velocity.x;
        Kola[0].Rotate(new Vector3(0, 0, -Moment * 4 * Time.deltaTime));
        Kola[1].Rotate(new Vector3(0, 0, -Moment * 4 * Time.deltaTime));
    }

    /// <summary>
    /// Calls Kulka.instance.KsiazeZlapany first, so Kulka.instance must exist whenever a carriage
    /// is killed. The boss branch matches Usun, and EndBossFight fires once the count reaches zero
    /// or below.
    /// </summary>
    public void Zabij()
    {
        Kulka.instance.KsiazeZlapany();
        PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo2, transform.position, Quaternion.identity);
        Camera_T.instance.Shake(0.5f, 5.5f);
        AudioManager.instance.Audio3FromString(AudioKontener.instance.ExploKaroca, Random.Range(0.89f, 1.22f), 1f);
        SpamSkrawki();
        if (Boss)
        {
            Master.instance.IloscBosowNaScenie--;
            if (Master.instance.IloscBosowNaScenie <= 0)
            {
                Master.instance.EndBossFight(trans.position);
            }
        }
        PoolManager.Pools["P"].Despawn(trans);
    }
    /// <summary>
    /// Loads the three debris prefabs from Resources on each call and throws each one away from
    /// Kulka.instance.WagonLista[3], so that list needs at least four entries. All three pieces
    /// share one direction but are scaled differently: for a direction of (0.6, 0.8), Skr_ flies at
    /// (300, 400), Skr_1 at (360, 320) and Skr_2 at (300, 200).
    /// </summary>
    void SpamSkrawki()
    {

        Transform Skr_ = Resources.Load("Prefab/Skr_", typeof(Transform)) as Transform;

        Transform Skr_1 = Resources.Load("Prefab/Skr_1", typeof(Transform)) as Transform;
        Transform Skr_2 = Resources.Load("Prefab/Skr_2", typeof(Transform)) as Transform;


        Transform skr_0 = PoolManager.Pools["P"].Spawn
        (Skr_, trans.position, Quaternion.identity);
        Vector3 kier = trans.position - Kulka.instance.WagonLista[3].transform.position;
        kier = kier.normalized;
        skr_0.GetComponent<Rigidbody2D>().velocity = new Vector2(kier.x, kier.y) * 500f;
        skr_0.GetComponent<Rigidbody2D>().angularVelocity = 200;


        Transform skr_1 = PoolManager.Pools["P"].Spawn
        (Skr_1, trans.position, Quaternion.identity);
        kier = trans.position - Kulka.instance.WagonLista[3].transform.position;
        kier = kier.normalized;
        skr_1.GetComponent<Rigidbody2D>().velocity = new Vector2(kier.x * 1.5f, kier.y) * 400f;
        skr_1.GetComponent<Rigidbody2D>().angularVelocity = -600;

        Transform skr_2 = PoolManager.Pools["P"].Spawn
        (Skr_2, trans.position, Quaternion.identity);
        kier = trans.position - Kulka.instance.WagonLista[3].transform.position;
        kier = kier.normalized;
        skr_2.GetComponent<Rigidbody2D>().velocity = new Vector2(kier.x * 2, kier.y) * 250f;
        skr_2.GetComponent<Rigidbody2D>().angularVelocity = -300;
    }

    /// <summary>
    /// Several checks in one WPetli pass can each call this, and the guard stops a second despawn.
    /// A boss settles the boss count first, as in Zabij.
    /// </summary>
    void Usun()
    {
        if (gameObject.activeSelf)
        {
            if (Boss)
            {
                Master.instance.IloscBosowNaScenie--;
                if (Master.instance.IloscBosowNaScenie <= 0)
                {
                    Master.instance.EndBossFight(trans.position);
                }
            }
            PoolManager.Pools["P"].Despawn(trans);
        }
    }

    /// <summary>
    /// Casts two rays 400 units down from points 3 units either side of Obiekty[0] and turns the
    /// line between the hits into an angle. With hits at (-3, 10) and (3, 16), the slope is
    /// atan2(6, 6) = 45 degrees. When either ray misses, the last Angle is kept and smoothing
    /// continues toward it.
    /// </summary>
    void GroundCheck()
    {

        Vector3 Poz = new Vector3(Obiekty[0].position.x - 3, Obiekty[0].position.y, 0);
        Vector3 Poz1 = new Vector3(Obiekty[0].position.x + 3, Obiekty[0].position.y, 0);
        RaycastHit2D hit1 = Physics2D.Raycast(Poz, new Vector3(0, -10, 0), 400, PodlozeMAska);
        RaycastHit2D hit2 = Physics2D.Raycast(Poz1, new Vector3(0, -10, 0), 400, PodlozeMAska);
        if (hit1.collider != null && hit2.collider != null)
        {
            Vector3 targ = hit2.point - hit1.point;
            Angle = Mathf.Atan2(targ.y, targ.x) * Mathf.Rad2Deg;

        }

        AngleSmoth = Mathf.SmoothDampAngle(AngleSmoth, Angle, ref Vel, 0.1f);
        Obiekty[0].eulerAngles = new Vector3(Obiekty[0].eulerAngles.x, Obiekty[0].eulerAngles.y, AngleSmoth);
    }
    /// <summary>
    /// Measures the slope for Obiekty[1] in the same way, smoothing it over 0.1 seconds, and also
    /// decides KonGround.
    /// </summary>
    void GroundCheck2()
    {

        Vector3 Poz = new Vector3(Obiekty[1].position.x - 3, Obiekty[1].position.y, 0);
        Vector3 Poz1 = new Vector3(Obiekty[1].position.x + 3, Obiekty[1].position.y, 0);
        RaycastHit2D hit1 = Physics2D.Raycast(Poz, new Vector3(0, -10, 0), 400, PodlozeMAska);
        RaycastHit2D hit2 = Physics2D.Raycast(Poz1, new Vector3(0, -10, 0), 400, PodlozeMAska);
        if (hit1.collider != null && hit2.collider != null)
        {
            Vector3 targ = hit2.point - hit1.point;
            Angle1 = Mathf.Atan2(targ.y, targ.x) * Mathf.Rad2Deg;
            // KonGround becomes true only when the left ray's hit lies more than 380 units below
            // its start; a distance of 390 gives 10, which is under 20. A nearer hit, or a miss on
            // either ray, sets it false.
            if (400 - hit1.distance < 20)
            {
                if (!KonGround)
                {
                    KonGround = true;
                }
            }
            else
            {
                if (KonGround)
                {
                    KonGround = false;
                }
            }
        }
        else
        {
            if (KonGround)
            {
                KonGround = false;
            }
        }

        AngleSmoth1 = Mathf.SmoothDampAngle(AngleSmoth1, Angle1, ref Vel1, 0.1f);
        Obiekty[1].eulerAngles = new Vector3(Obiekty[1].eulerAngles.x, Obiekty[1].eulerAngles.y, AngleSmoth1);
    }


    /// <summary>
    /// Turns off the detector and starts Speed at twice Master.instance.OldVel, after which
    /// PoczekajChwile owns Speed. Each call starts another PoczekajChwile, and every running copy
    /// writes Speed.
    /// </summary>
    public void Run()
    {
        print("RUN");
        Wykrywacz.SetActive(false);
        Speed = Master.instance.OldVel * 2;
        StartCoroutine(PoczekajChwile());

    }
    /// <summary>
    /// Chase multiplier shared by PoczekajChwile, Dostal and DostalE, each of which resets it.
    /// </summary>
    float Liczba;
    /// <summary>
    /// Every 0.15 seconds Liczba drops by 0.02 and Speed is chosen. Beyond 95 percent of screen
    /// width the carriage slows to half of OldVel. Behind Kulka it catches up at OldVel times (1.5
    /// + rand), that is 1.286 to 2.045, and Liczba resets to 2. Otherwise it runs at OldVel times
    /// Liczba, which falls from 2 to 1 after 50 ticks (7.5 seconds) and to zero after 100.
    /// </summary>
    IEnumerator PoczekajChwile()
    {
        Liczba = 1.3f;
        float rand = Random.Range(-0.214f, 0.545f);
        while (gameObject.activeSelf)
        {
            yield return new WaitForSeconds(0.15f);
            Liczba -= 0.02f;
            Vector2 NAEkranie = Master.instance.Kamera2d.WorldToScreenPoint(trans.position);
            float XnaEkr = NAEkranie.x / Screen.width;
            if (XnaEkr > 0.95f)
            {
                Speed = Master.instance.OldVel / 2;
            }
            else if (Kulka.instance.trans.position.x > trans.position.x)
            {
                Speed = Master.instance.OldVel * (1.5f + rand);
                Liczba = 2f;
            }
            else
            {

                Speed = Master.instance.OldVel * Liczba;
            }
        }

    }
    /// <summary>
    /// DostalE starts before any other step, even on a killing blow, and Liczba jumps to 2. The
    /// health bar and damage state receive Life / LifeSetup, for example 0.98 after one 2-point hit
    /// at the default 100. A coin flip may also trigger slow motion.
    /// </summary>
    public void Dostal(Vector3 Poz, float Moc)
    {

        StartCoroutine(DostalE(Poz));
        Liczba = 2f;
        Life -= Moc;
        if (Life <= 0)
        {
            Zabij();
        }
        else
        {
            if (!PrelSkr.gameObject.activeSelf)
            {
                PrelSkr.gameObject.SetActive(true);
            }
            if (ExtRandom<bool>.SplitChance())
            {
                Master.instance.SlowMotion(0.5f, 0.1f, 0.1f, 0.5f);
            }
            PrelSkr.SetLife(Life / LifeSetup);
            DemageSkr.Uszkodzony(Life / LifeSetup);
            Master.instance.PartDymKol = Color.white;
            PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo, transform.position, Quaternion.identity);
            AudioManager.instance.Audio3FromString("Exp", Random.Range(0.89f, 1.22f), 1f);
        }
    }


    /// <summary>
    /// Only colliders on layer 24 hurt the carriage, each for 2. Nothing hurts it while hit is set,
    /// so one knock-up absorbs repeated contacts.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 24 && !hit)
        {
            Dostal(other.gameObject.transform.position, 2f);
        }
    }
    /// <summary>
    /// Sets hit at once so Update and OnTriggerEnter2D stand down. At frame end it disables the
    /// collider and launches the carriage upward at 300 and forward at 1.5 times Kulka's horizontal
    /// velocity, matching SpeedSmoth so Update later resumes from that speed.
    /// </summary>
    IEnumerator DostalE(Vector3 Poz)
    {
        hit = true;
        yield return new WaitForEndOfFrame();
        GetComponent<Collider2D>().enabled = false;
        GetComponent<Rigidbody2D>().velocity = new Vector2(Kulka.instance.GetComponent<Rigidbody2D>().velocity.x * 1.5f, 300f);
        SpeedSmoth = Kulka.instance.GetComponent<Rigidbody2D>().velocity.x * 1.5f;
        // Overrides the 2 that Dostal set just before, so the chase multiplier after a hit starts
        // at 1.2.
        Liczba = 1.2f;
        yield return new WaitForSeconds(0.8f);
        hit = false;
        GetComponent<Collider2D>().enabled = true;
    }

    void FixedUpdate()
    {
        AddAngularForce(Obrot);
    }
    /// <summary>
    /// A zero input leaves angular velocity to physics. Otherwise each call subtracts input times
    /// AngleForce, so a positive Obrot spins the body toward negative z.
    /// </summary>
    public void AddAngularForce(float input)
    {

        if (input == 0)
        {
            return;
        }

        GetComponent<Rigidbody2D>().angularVelocity += -input * AngleForce;
    }
}
