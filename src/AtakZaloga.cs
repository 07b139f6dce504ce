/*
 * Polls every 0.1 s for whether the player is near, and if so tells the linked Armia to attack, no
 * more than once every 3 seconds. While enabled it listens to CarSkr.KillEvent and kills the whole
 * army when the event reports a kill.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class AtakZaloga : MonoBehaviour
{
    public Armia ArmiaSkr;
    public Car_ CarSkr;
    public bool wAtaku;
    public Transform trans;

    void Awake()
    {
        trans = transform;
    }

    void OnEnable()
    {
        wAtaku = false;
        // Unsubscribed in OnDisable, so the handler is added at most once per enable.
        StartCoroutine(CoJakisCzas());
        CarSkr.KillEvent += Killed;

    }

    void OnDisable()
    {
        CarSkr.KillEvent -= Killed;
    }
    void Killed(bool isitKill)
    {
        if (isitKill == true)
			ArmiaSkr.Zabita();
    }

    IEnumerator CoJakisCzas()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            MojUpdate();
        }
    }

    void MojUpdate()
    {
		if (Master.instance.Player != null) {
        // With the player at x = 1000, an attack starts when this object's x lies between 900 and
        // 1500.
        if (trans.position.x < Master.instance.Player.position.x + 500f)
        {
            if (trans.position.x > Master.instance.Player.position.x - 100f)
            {
                if (wAtaku == false)
					StartCoroutine(Atak());
            }
        }
		}
    }

    IEnumerator Atak()
    {
        // The 3-second lock runs even when Kulka.instance is null and no attack is sent.
        wAtaku = true;
        if (Kulka.instance != null)
        {
            ArmiaSkr.Atak();
        }
        yield return new WaitForSeconds(3f);
        wAtaku = false;
    }

}
