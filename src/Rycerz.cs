/*
 * Drives a knight, or a group of animated riders, mounted on a horse whose Car_ raises kill and
 * freeze events. A coroutine calls MyUpdate every 0.2 s to mirror the horse's speed in the Run
 * animation and to start Atak when the horse is 200 to 400 units right of the ball. A single Anim
 * is used when one is assigned; otherwise each Animator in Anims is used. Freezing pauses the
 * animators and shows the ice object. A kill scatters debris and spawns one running RycerzSpartan
 * per Anims entry.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using Prime31;
using System;

public class Rycerz : MonoBehaviour {

    public Car_ CarSkr;
    public Kon KonSkr;

    /// <summary>
    /// Guards Atak so only one attack coroutine runs at a time. The flag clears after the
    /// post-attack wait.
    /// </summary>
    public bool wAtaku;

    public Animator Anim;
    public Animator[] Anims;
    public bool Run;

    public Transform[] Skwaki;
    public Transform Spamownik;
    public Transform Pocisk;


    public AudioClip Ryc_Hurt;
    public AudioClip[] Ryc_AtakLong;
    public AudioClip[] Ryc_AtakShort;
    public AudioClip Ryc_AtakTalk;

    public GameObject SprajkLud;


    void OnEnable()
    {
        // Undoes what Frozen and Atak can leave behind: the ice object is hidden, the animators
        // are enabled and the attack flag is cleared.
        SprajkLud.SetActive(false);
        if (Anim != null)
        {
            Anim.enabled = true;
        }
        else
        {
            foreach (Animator Animacja in Anims)
            {
                Animacja.enabled = true;
            }
        }
        wAtaku = false;

        CarSkr.KillEvent += Killed;
        CarSkr.Frozen += Frozen;

        StartCoroutine(CoJakisCzas());
    }

    void OnDisable()
    {
        CarSkr.KillEvent -= Killed;
        CarSkr.Frozen -= Frozen;
    }

    void OnSpawned()
    {
    }

    void Frozen(bool isFrozen)
    {
        if (isFrozen)
        {
            // Disabling the animators holds the current pose. The ice object, particle burst and
            // sound mark the freeze.
            SprajkLud.SetActive(true);

            if (Anim != null)
            {
                Anim.enabled = false;
            }
            else{
                foreach (Animator Animacja in Anims)
                {
                    Animacja.enabled = false;
                }
            }

            Master.instance.PartKol = Color.white;
            Master.instance.PartSize = 60;
            PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, KonSkr.trans.position, Quaternion.identity);
            AudioManager.instance.Audio2FromString("IceFroz", UnityEngine.Random.Range(0.89f, 1.22f), 1);
        }

        if (isFrozen == false)
        {
            if (Anim != null)
            {
                Anim.enabled = true;
            }
            else
            {
                foreach (Animator Animacja in Anims)
                {
                    Animacja.enabled = true;
                }
            }

            SprajkLud.SetActive(false);
            // The thaw plays a random IceChrup clip with pitch 0.78 to 1.23, then a white particle
            // burst at the horse.
            AudioManager.instance.Audio2S(AudioKontener.instance.IceChrup[UnityEngine.Random.Range(0, AudioKontener.instance.IceChrup.Length)], UnityEngine.Random.Range(0.78f, 1.23f), 1);
            Master.instance.PartKol = Color.white;
            Master.instance.PartSize = 60;
            PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, KonSkr.trans.position, Quaternion.identity);
        }
    }

    void Killed(bool isKilled)
    {
        if (isKilled == false)
        {
            if (Anim != null)
            {
                // On a non-fatal hit, only a single Anim gets the Hit animation, but the hurt
                // sound plays in both modes.
                Anim.Play("Hit", 0, 0);
            }
            GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.89f, 1.22f);
            GetComponent<AudioSource>().clip = Ryc_Hurt;
            GetComponent<AudioSource>().Play();
        }

        if (isKilled == true)
        {
            for (int i = 0; i < Skwaki.Length; i++)
            {
                // Debris starts at the horse, up to 89 units higher because integer Range excludes
                // 90. It flies upward at 100 to 499 with spin from -400 to 399.
                Transform Part = PoolManager.Pools["P"].Spawn(Skwaki[i], new Vector3(KonSkr.trans.position.x, KonSkr.trans.position.y + UnityEngine.Random.Range(0, 90), 0), Quaternion.identity);
                Part.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(0, Master.instance.OldVel * 2), UnityEngine.Random.Range(100, 500));
                Part.GetComponent<Rigidbody2D>().angularVelocity = UnityEngine.Random.Range(-400, 400);
            }

            if (Anims != null)
            {
                // The prefab is loaded once per kill and spawned once per animator, offset about
                // ±80 on x. Each spawn is added to Master.instance.Wrogowie, the list RunKonThief
                // walks.
                Transform RycerzSpart = Resources.Load("Prefab/RycerzSpartan", typeof(Transform)) as Transform;

                foreach (Animator Animacja in Anims)
                {
                    Transform BohSpawn = PoolManager.Pools["P"].Spawn(RycerzSpart, new Vector3(Animacja.transform.position.x + UnityEngine.Random.Range(-80.34f,80.45f), Animacja.transform.position.y, Animacja.transform.position.z), Animacja.transform.rotation);
                    Master.instance.Wrogowie.Add(BohSpawn);
                    BohSpawn.GetComponent<Wrog>().RunOnStart = true;
                }
            }
        }
    }

    IEnumerator CoJakisCzas()
    {
        while (true)
        {
            // Polling every 0.2 s instead of every frame means run and attack changes lag by up to
            // that interval.
            yield return new WaitForSeconds(0.2f);
            MyUpdate();
        }
    }

    void MyUpdate()
    {
        // Run holds the last state sent, so SetBool fires only on a change. With no single Anim
        // the flag still flips but nothing is animated.
        if (KonSkr.Speed > 0 && !Run)
        {
            Run = true;

            if (Anim != null)
            {
                Anim.SetBool("Run", true);
            }
        }

        if (KonSkr.Speed == 0 && Run)
        {
            Run = false;

            if (Anim != null)
            {
                Anim.SetBool("Run", false);
            }
        }

        if (Kulka.instance != null)
            if (Kulka.instance.trans.position.x + 200 < KonSkr.trans.position.x)
            {
                if (Kulka.instance.trans.position.x + 400 > KonSkr.trans.position.x && !wAtaku)
                {
                    StartCoroutine(Atak());
                }
            }
    }


    IEnumerator Atak()
    {
        wAtaku = true;

        // The long attack cry plays only when ExtRandom<bool>.Chance(30, 70) returns true.
        if (ExtRandom<bool>.Chance(30, 70) == true)
        {
            GetComponent<AudioSource>().clip = Ryc_AtakLong[UnityEngine.Random.Range(0, Ryc_AtakLong.Length)];
            GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.89f, 1.22f);
            GetComponent<AudioSource>().Play();
        }

        if (Anim != null)
        {
            Anim.Play("Atak", 0, 0);
        }
        else
        {
            // In group mode each rider in turn stops running, plays Atack and fires one
            // projectile, with a 0.01 to 0.3 s gap between riders.
            foreach (Animator Animacja in Anims)
            {
                Animacja.SetBool("Run", false);
                Animacja.Play("Atack", 0, 0);
                SpamPocisk();
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.01f, 0.3f));
            }
        }

        // Both arguments are integers and the upper bound is exclusive, so the cooldown is always
        // 2 s.
        yield return new WaitForSeconds(UnityEngine.Random.Range(2, 3));


        wAtaku = false;
    }

    void SpamPocisk()
    {
        GetComponent<AudioSource>().clip = Ryc_AtakShort[UnityEngine.Random.Range(0, Ryc_AtakShort.Length)];
        GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.89f, 1.22f);
        GetComponent<AudioSource>().Play();

        Transform Pociskk = PoolManager.Pools["P"].Spawn(this.Pocisk, Spamownik.position, Spamownik.rotation);

        // The projectile goes toward the ball's side of the horse: negative x when the ball is to
        // the left, positive otherwise, with an upward speed of 400.
        if (Kulka.instance.trans.position.x < KonSkr.trans.position.x)
        {
            Pociskk.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(-100, -150), 400);
        }
        else
        {
            Pociskk.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(100, 150), 400);
        }
        Pociskk.GetComponent<Rigidbody2D>().angularVelocity = UnityEngine.Random.Range(-600, 600);
    }

}
