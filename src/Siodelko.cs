/*
 * Switches a rider's animations between dive, surface, hit and grab states. Layer 8 triggers drive
 * diving and surfacing, and the hit reaction comes from the ball's JestDotyk event, which
 * WlaczLudka subscribes to.
 */
using UnityEngine;

public class Siodelko : MonoBehaviour {

    public GameObject Ludek;
    public Animator Anim;
    public KulaOgon KulaOgon;
    public Kulka KulkaSkr;

    void OnEnable()
    {
    }

    void OnDisable()
    {
        KulkaSkr.JestDotyk -= Dotkniety;
    }

    void Dotkniety(bool isDotyk)
    {
        if (!isDotyk)
        {
            // A released touch plays the hit animation only while the rider is not diving.
            if (Anim.GetBool("Nurkuj") == false)
            {
                Anim.CrossFade("Udezenie", 0.2f);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 8) //Noure
        {
            Anim.SetBool("Nurkuj", true);
            Anim.CrossFade("Nurek", 0.01f);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == 8) //wynurza
        {
            // Surfacing is skipped while the ball is still underground, so leaving the layer 8
            // trigger then keeps the dive state.
            if (Anim.GetBool("Nurkuj") == true && !KulkaSkr.underGround)
            {
                Anim.SetBool("Nurkuj", false);
                Anim.CrossFade("Wyskok", 0.2f);
            }
        }
    }

    public void WlaczLudka()
    {
        // Falls back to KulaOgon's Kulka. Each call adds a subscription, and OnDisable removes
        // one.
        if (KulkaSkr == null)
        {
            KulkaSkr = KulaOgon.KulkaSkr;
        }

        KulkaSkr.JestDotyk += Dotkniety; 

        print("WlaczaLudka");
        AudioManager.instance.Audio2StringArrayRand(AudioKontener.instance.LudekLapie, UnityEngine.Random.Range(0.89f, 1.23f), 1);

        Anim.CrossFade("Wyskok", 0.1f);
    }
}
