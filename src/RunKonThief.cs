/*
 * Plays a scripted thief scene from one coroutine started in OnEnable. The horse runs until it
 * passes KonecThief, and the thief is detached and walks left to the terrain window while the door
 * opens with effects. The thief then returns, swaps treasure visuals, sets every enemy in
 * Master.instance.Wrogowie laughing and running, and is re-parented onto the horse. The scene ends
 * either in movie mode or with a camera move and menu transition. Killed reacts to CarSkr's
 * KillEvent alongside the coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using Prime31;

public class RunKonThief : MonoBehaviour
{
    public Kon KonSkr;
    public RigSpawnSetup RigSpawnSetupSkr;
    public Car_ CarSkr;
    public Wrog WrogThief;
    public Transform KontRyc;
    public Transform KontSkarb;
    public Transform KontSkarbR;
    public Transform KonecThief;

    public bool Start = false;

    /// <summary>
    /// Copied into MaxSpeed on every enable, so changes to MaxSpeed last only until the object is
    /// enabled again.
    /// </summary>
    public float SetMaxSpeed = 200;
    public float MaxSpeed = 200;

    public GameObject DoorOpen;
    public ParticleSystem PartHeart;

    public float OdlOdKtorejWidzi = 50;

    public AudioClip[] Smiechy;

    void OnEnable()
    {
        MaxSpeed = SetMaxSpeed;
        Start = false;

        StartCoroutine(WPetli());

        // Subscribed here and removed in OnDisable, so each enable pairs with exactly one
        // subscription.
        CarSkr.KillEvent += Killed;
    }

    void OnDisable()
    {
        CarSkr.KillEvent -= Killed;
    }

    /// <summary>
    /// A true flag removes the parent from Master.instance.Wozy. False sets the horse to MaxSpeed
    /// with its run animation and raises Start.
    /// </summary>
    void Killed(bool isitKill)
    {
        if (isitKill)
        {
            Master.instance.Wozy.Remove(transform.parent.transform);
        }

        if (!isitKill)
        {
            KonSkr.Speed = MaxSpeed;
            KonSkr.Anim.SetBool("Run", true);


            if (!Start)
            {
                Start = true;
            }
        }
    }

    IEnumerator WPetli()
    {
        // The opening pace is 100, below the default MaxSpeed of 200 that Killed(false) applies.
        KonSkr.Speed = 100;
        KonSkr.Anim.SetBool("Run", true);

        bool Stop = false;
        while (Stop == false)
        {
            yield return new WaitForSeconds(0.1f);
            // The position is polled every 0.1 s, so the horse can stop slightly past KonecThief.
            if (KonecThief.position.x <= KonSkr.trans.position.x)
            {
                Stop = true;
            }
        }

        KonSkr.Speed = 0;
        KonSkr.Anim.SetBool("Run", false);

        yield return new WaitForSeconds(0.5f);


        // Making the body dynamic and unparenting it lets the thief move on its own instead of
        // riding with the horse.
        WrogThief.GetComponent<Rigidbody2D>().isKinematic = false;
        WrogThief.trans.parent = null;

        yield return new WaitForSeconds(0.5f);
        WrogThief.Kierunek = -1;
        WrogThief.Speed = -100;

        Stop = false;
        while (Stop == false)
        {
            yield return new WaitForSeconds(0.1f);
            // The thief walks left until it is at or left of Teren.instance.Okno, checked every
            // 0.1 s.
            if (WrogThief.trans.position.x <= Teren.instance.Okno.position.x)
            {
                Stop = true;
            }
        }

        WrogThief.Kierunek = 1;
        WrogThief.Speed = 0;
        WrogThief.gameObject.SetActive(false);

        AudioManager.instance.MusicSource.Stop();
        AudioManager.instance.Audio4FromString("Zamek/Walk_Tower2", 1, 1);
        AudioManager.instance.Audio1FromString("Zamek/door", 1, 1);

        DoorOpen.SetActive(true);
        Master.instance.PartDymKol = Color.white;
        PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo, DoorOpen.transform.position, Quaternion.identity);
        AudioManager.instance.Audio3FromString("Exp", UnityEngine.Random.Range(0.89f, 1.22f), 1);

        AudioManager.instance.Audio3FromString("Cry/Supr", 1, 1);

        Teren.instance.Anim.Play("Stoi", 0, 0);
        yield return new WaitForSeconds(0.1f);
        Teren.instance.Anim.Play("happy", 0, 0);
        PartHeart.Play();
        yield return new WaitForSeconds(0.2f);
        Teren.instance.Anim.transform.localEulerAngles = new Vector3(0, 180, 0);

        yield return new WaitForSeconds(2.0f);
        PartHeart.Stop();

        yield return new WaitForSeconds(3.0f);


        KontSkarbR.gameObject.SetActive(true);
        WrogThief.gameObject.SetActive(true);
        WrogThief.Kierunek = 1;
        WrogThief.Speed = 50;
        Teren.instance.Anim.Play("Angrry", 0, 0);

        StartCoroutine(LudkiUciekaja());

        yield return new WaitForSeconds(0.4f);
        Teren.instance.Anim.transform.localEulerAngles = new Vector3(0, 0, 0);

        Stop = false;
        while (Stop == false)
        {
            yield return new WaitForSeconds(0.01f);
            // The activeSelf test makes the treasure swap and the rise to speed 100 happen once.
            // Before KontSkarb the thief moves at 50.
            if (WrogThief.trans.position.x >= KontSkarb.transform.position.x && !KontSkarb.gameObject.activeSelf)
            {
                KontSkarb.gameObject.SetActive(true);
                KontSkarbR.gameObject.SetActive(false);
                WrogThief.Speed = 100;
            }

            if (WrogThief.trans.position.x >= KonSkr.trans.position.x)
            {
                Stop = true;
            }
        }

        WrogThief.Kierunek = 1;
        WrogThief.Speed = 0;

        yield return new WaitForSeconds(0.1f);
        // Once kinematic again and parented at KontRyc with zero offset, the thief is carried by
        // the horse.
        WrogThief.GetComponent<Rigidbody2D>().isKinematic = true;
        WrogThief.trans.parent = KontRyc;
        WrogThief.trans.localPosition = new Vector3(0, 0, 0);


        yield return new WaitForSeconds(0.3f);

        KonSkr.Speed = 250;
        KonSkr.Anim.SetBool("Run", true);
        yield return new WaitForSeconds(0.2f);


        // In movie mode the sequence only sets Podstrona to 7 and skips the camera and menu steps.
        if (Master.instance.Movie)
        {
            Master.instance.intManagerSkr.Podstrona = 7;
        }
        else
        {
            //camera move back
            Go.defaultEaseType = GoEaseType.QuartInOut;

            float PrzesuniecieX = 280;

            // Go.defaultEaseType is global, so QuartInOut also becomes the default for later
            // tweens that set no ease of their own.
            Go.to(Camera_T.instance.gameObject.transform, 2.0f, new GoTweenConfig()
            .localPosition(new Vector3(PrzesuniecieX, 18, -600)));

            yield return new WaitForSeconds(2.0f);

            Master.instance.intManagerSkr.StworzenieBtn();

            // Any LevelExp other than 1 shows the curtain and calls KoniecIntroIPowrot half a
            // second later. Level 1 resets Podstrona and destroys the parent, which also ends this
            // coroutine.
            if (DataCR.instance.LevelExp != 1)
            {
                Master.instance.intManagerSkr.Zaslona();

                yield return new WaitForSeconds(0.5f);
                Master.instance.intManagerSkr.KoniecIntroIPowrot();
            }
            else
            {
                Master.instance.intManagerSkr.Podstrona = 0;
                Destroy(transform.parent.gameObject);
            }
        }
    }


    IEnumerator LudkiUciekaja()
    {
        // Each enemy's reaction is staggered by 0.02 to 0.72 s, and the per-enemy coroutines then
        // run in parallel.
        for (int x = 0; x < Master.instance.Wrogowie.Count; x++)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f, 0.72f));
            StartCoroutine(WysylajLydki(Master.instance.Wrogowie[x].GetComponent<Wrog>()));
        }
    }

    IEnumerator WysylajLydki(Wrog WroSkr)
    {
        int Losuj;
        do
        {
            // Rerolls until the laugh index differs from Master.instance.KrzykId.
            Losuj = UnityEngine.Random.Range(0, Smiechy.Length);
        }
        while (Losuj == Master.instance.KrzykId);

        AudioManager.instance.Audio2S(Smiechy[Losuj], UnityEngine.Random.Range(0.88f, 1.22f), 1);
        WroSkr.Anim.Play("Smiech");
        yield return new WaitForSeconds(1.0f);

        // Integer Range excludes its upper bound, so the speed is 90 to 199.
        WroSkr.Speed = UnityEngine.Random.Range(90, 200);
    }
}
