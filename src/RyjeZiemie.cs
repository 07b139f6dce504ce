/*
 * Shows digging effects while the underground ball is near the surface above it. Each frame a
 * downward ray from 1000 units above the ball finds the first MaskaDoWukrycia collider and moves
 * Pomocnik there. Within 180 units, the sound, particles and an elastic grow of KulaZiemi switch
 * on once. Otherwise Wylaczenie switches them off once and pins Pomocnik.
 */
using UnityEngine;

public class RyjeZiemie : MonoBehaviour
{
    public LayerMask MaskaDoWukrycia;
    public Transform Pomocnik;
    public Transform KulaZiemi;

    GoTween Tween;
    Vector3 LastPoz;
    float Zasieg = 100000;
    /// <summary>
    /// Edge flag: effects and tweens start or stop only when this changes, not on every frame.
    /// </summary>
    private bool BylWziemi = false;
    public ParticleSystem Part1;
    public ParticleSystem Part2;
    public AudioSource AudioS;

    private void Start()
    {
    }

    void Update()
    {
        if (Kulka.instance.underGround)
        {
            RaycastHit2D hit;
            Vector3 direction = new Vector3(0, -1, 0);

            hit = Physics2D.Raycast(new Vector2(Kulka.instance.trans.position.x, Kulka.instance.trans.position.y + 1000), direction, Zasieg, MaskaDoWukrycia);

            if (hit.collider != null)
            {
                Pomocnik.position = new Vector3(hit.point.x, hit.point.y, 0);

                float Odl = Vector3.Distance(Kulka.instance.trans.position, Pomocnik.position);
                Debug.Log("Odl" + Odl);

                // Example: a ball 150 units from the hit point gives Odl 150, which is under 180,
                // so digging shows.
                if (Odl < 180)
                {
                    if (BylWziemi == false)
                    {
                        AudioS.mute = false;
                        Part1.enableEmission = true;
                        Part2.enableEmission = true;
                        BylWziemi = true;
                        Pomocnik.gameObject.SetActive(true);

                        KulaZiemi.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                        // The running tween is removed first so the grow and shrink tweens never
                        // both drive KulaZiemi's scale.
                        Go.removeTween(Tween);

                        Go.defaultEaseType = GoEaseType.ElasticOut;
                        Tween = Go.to(KulaZiemi, 0.9f, new GoTweenConfig()
                        .scale(new Vector3(1, 1, 1)));
                    }
                }
                else
                {
                    Wylaczenie();
                }
            }
        }
        else
        {
            Wylaczenie();
        }
    }

    void Wylaczenie()
    {
        if (BylWziemi == true)
        {
            AudioS.mute = true;
            BylWziemi = false;
            Part1.enableEmission = false;
            Part2.enableEmission = false;
            LastPoz = Pomocnik.transform.position;

            Go.removeTween(Tween);

            Go.defaultEaseType = GoEaseType.Linear;
            Tween = Go.to(KulaZiemi, 0.5f, new GoTweenConfig()
            .scale(new Vector3(0.01f, 0.01f, 0.01f)));
        }

        // This runs on every call. LastPoz is only set when the effects turn off and is
        // Vector3.zero before the first turn-off.
        Pomocnik.transform.position = LastPoz;
    }
}
