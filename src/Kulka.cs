/*
 * Runs a 2D rigidbody character that can fly, run along a surface and burrow into the ground,
 * pulling behind it a chain of follower segments built at start. Update works out the facing,
 * surface contact, sounds and the speed trail. FixedUpdate clamps speed, samples the overlap
 * circles, applies the held-touch dive and applies lift or drag for whichever state holds, under
 * ground or in the air. Most state changes go through property setters with side effects
 * (underGround, TOUCH, BoostOn, SuperSpeed, Lata, Kier), so assigning a property differs from
 * writing its backing field. Awake must run before anything else because every setter uses Anim
 * and Rig. On death, KoniecZycia hands control to the AnimZabity coroutine, which scatters the
 * segments into the container made by StworzKoszDoSkaowania.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

/// <summary>
/// Start stores the component in the static instance, and other code reaches it through that one
/// reference.
/// </summary>
public class Kulka : MonoBehaviour {
  /// <summary>
  /// Vertical force applied every fixed step while out of the ground and not touching a surface. It
  /// is negative, so it pulls down.
  /// </summary>
  public float SilaUpGdyWLotcie = -150;
  /// <summary>
  /// Base upward force while under ground with no touch held. FixedUpdate adds max(TimeG, 50) and
  /// three times the x speed to it.
  /// </summary>
  public float SilaWybicZZiem = 450;
  public bool OnStartRozwalacz = false;
  public float ExtraSpeedUnderGr = 0;
  /// <summary>
  /// Downward force while touch is held above ground. FixedUpdate applies it as a continuous force
  /// each step.
  /// </summary>
  public float SilaTouchWDolwLot = -400;
  /// <summary>
  /// Multiplier on the negative x speed for the downward force while diving under ground. With x
  /// speed 200 and the value 2, the force is -400.
  /// </summary>
  public float SilaNurka = 2f;
  /// <summary>
  /// Factor applied to upward speed on each fixed step in the air. At 0.91, a rise of 100 becomes
  /// 91, then 82.8, and so on.
  /// </summary>
  public float Skocznosc = 0.91f;
  /// <summary>
  /// Forward force while touching a surface above ground, added to Master.Przyspieszenie.
  /// </summary>
  public float SpeedPoZiemi = 25;
  /// <summary>
  /// When |x speed| is above this, each fixed step scales it by 0.99. At 350 against a limit of
  /// 300, the next step gives 346.5.
  /// </summary>
  public float MaxSpeedX = 300;
  public float MaxSpeedY = -200;
  /// <summary>
  /// When |x speed| is below this, each fixed step adds 1 toward positive x, whichever way the body
  /// is moving.
  /// </summary>
  public float MinSpeedX = 100;
  /// <summary>
  /// Under ground, after TimeG passes 10, a signed x speed below this gets a push of this size in
  /// the KierunekP direction.
  /// </summary>
  public float MinSpeedXPodZiem = 20;
  /// <summary>
  /// Index of the segment the animated model is parented to in StworzenieWagonow.
  /// </summary>
  public int GdzieKsiezniczka = 1;
  /// <summary>
  /// Extra multiplier on the 0.999 air drag, used only while x speed exceeds 150.
  /// </summary>
  public float SpowalniaczXgdyWlocie = 1;
  /// <summary>
  /// Reset to 2 on every entry to and exit from the ground, and drained at 0.4 per second under
  /// ground. From 2 the bar appears after 2.5 s, and life loss starts 2.5 s later.
  /// </summary>
  public float Tlen = 1;
  /// <summary>
  /// Direction (+1 or -1) for the touch kick and the underground minimum-speed push. The A key sets
  /// it to -1.
  /// </summary>
  public int KierunekP = 1;
  public Rigidbody2D Rig;
  /// <summary>
  /// Wings are reparented only in the branch for segments after the first, so a value of 0 leaves
  /// them where they are.
  /// </summary>
  public int GdzieWings = 3;
  public ParticleSystem PartHit;
  /// <summary>
  /// Mirrors every assignment into TrigerDragonSkr, which must be assigned before the first set.
  /// </summary>
  public bool Rozwalacz {
    get {
      return RozwalaczT;
    }

    set {
      RozwalaczT = value;
      if (RozwalaczT) {
        TrigerDragonSkr.Rozwalacz = true;
      }
      else {
        TrigerDragonSkr.Rozwalacz = false;
      }
    }
  }
  /// <summary>
  /// Backing field. Writing it directly skips the mirror to TrigerDragonSkr.
  /// </summary>
  public bool RozwalaczT = false;
  public TrigerDragon TrigerDragonSkr;
  public static Kulka instance;
  /// <summary>
  /// True while a boost runs; the BoostOn setter sets and clears it.
  /// </summary>
  public bool PokonajLawe = false;

  public bool SuperSpeedT = false;
  /// <summary>
  /// SprawdzajPredkosc toggles this at a speed of 400. The grey trail and its sound start only if
  /// no boost is on, but turning it off always stops them.
  /// </summary>
  public bool SuperSpeed {
    get {
      return SuperSpeedT;
    }

    set {
      SuperSpeedT = value;

      if (SuperSpeedT == true) {
        if (!BoostOn) {
          TrailGrrr.Emit = true;
          TrailGrrr.GetComponent<AudioSource>().enabled = true;
        }
      }
      else {
        TrailGrrr.Emit = false;
        TrailGrrr.GetComponent<AudioSource>().enabled = false;
      }
    }
  }

  public Transform Lufa;
  public Strzelado StrzeladSkr;
  public ParticleSystem PartEmiter;
  /// <summary>
  /// Hurt-flash objects. Start copies them into RannySprite before the segments add their own.
  /// </summary>
  public GameObject[] Ranny;
  public List<GameObject> RannySprite;
  public Transform Glowa;
  public bool Multiplayer = false;
  public GameObject[] Wagon;
  /// <summary>
  /// Segments in build order. Index 0 follows this object, and each later one follows the one
  /// before it.
  /// </summary>
  public List<KulaOgon> WagonLista;
  /// <summary>
  /// Subset of the segments that have a seat, searched in order by KsiazeZlapany.
  /// </summary>
  public List<KulaOgon> Siodelka;
  public List<Ksiaze> zebrKsiazeta;
  public int IleWagonow;
  /// <summary>
  /// Copied into each segment's TimeDamp when the chain is built.
  /// </summary>
  public float Opoznienie;
  public Transform KsiazeNaSmoku;
  public ParticleSystem PartikleGround;
  public UISprite TlenPrel;
  public Trail Trail__;
  public Trail Trail__2;
  public SmokeTrail TrailGrrr;
  public SmokeTrail TrailGrrrOgien;
  public SmokeTrail Trail__Dym;
  public float MocMiecza;
  /// <summary>
  /// FixedUpdate assigns this when the ground overlap changes. The backing field is written first,
  /// so reads of underGround inside the branches already see the new value.
  /// </summary>
  public bool underGround {
    get {
      return underGroundTemp;
    }

    set {
      underGroundTemp = value;
      if (underGroundTemp) {

        Tlen = 2;
        if (!Anim.GetBool("Nurkuj")) {
          Anim.SetBool("Nurkuj", true);
        }

        if (Lata) {
          Lata = false;
        }
        Trail__.Emit = true;
        PartikleGround.enableEmission = true;

        if (StrzeladSkr != null) {
          StrzeladSkr.FireOn = false;
        }
        // Size of the particle burst: 10 normally, 20 on a hard entry.
        int Ile = 10;
        // An entry at more than 350 vertical speed counts as hard. For RodzajSmoka 0, it also
        // leaves a randomly rotated mark at z -20.
        if (Mathf.Abs(Rig.velocity.y) > 350) {
          Ile = 20;
          if (RodzajSmoka == 0) {
            // Master fields like this one are written just before the Spawn call that follows
            // them. The same pattern repeats for PartKol, PartSize and BSkala.
            Master.instance.SizePlamka = 20;
            Transform Plam = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.Plamka, new Vector3(trans.position.x, trans.position.y, -20), Quaternion.identity);
            Plam.eulerAngles = new Vector3(Plam.eulerAngles.x, Plam.eulerAngles.y, Random.Range(0, 360));
          }
        }

        // RodzajSmoka 2 gets a blast effect, camera hit and sound on any entry faster than 100
        // vertically.
        if (RodzajSmoka == 2) {
          if (Mathf.Abs(Rig.velocity.y) > 100) {
            Master.instance.BSkala = 300;
            Master.instance.BTime = 1;
            PoolManager.Pools["P"].Spawn(ObiektyManager.instance.BombaNuke, trans.position, Quaternion.identity);
            Camera_T.instance.Hit(1.1f, 0, -70);
            AudioManager.instance.Audio3FromString("Exp2", Random.Range(0.29f, 0.52f), 1);
            Master.instance.PartKol = Color.yellow;
            Master.instance.PartSize = 250;
            PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, transform.position, Quaternion.identity);
            Master.instance.SizePlamka = 60;
            Transform Plam = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.Plamka, new Vector3(trans.position.x, trans.position.y, -20), Quaternion.identity);
            Plam.eulerAngles = new Vector3(Plam.eulerAngles.x, Plam.eulerAngles.y, Random.Range(0, 360));
          }
        }
        PartEmiter.Emit(Ile);

      }
      else {
        // Firing resumes only when the shooter has a PartFire1 set.
        if (StrzeladSkr != null && StrzeladSkr.PartFire1 != null) {
          StrzeladSkr.FireOn = true;
        }
        TlenPrel.gameObject.SetActive(false);
        Tlen = 2;
        PartikleGround.enableEmission = false;
        // underGround is already false here, so this only clears an active attack.
        if (wAtaku && !underGround) {
          wAtaku = false;
        }
        int Ile = 10;
        // TimeG grows by 40 per second under ground, so 40 means a stay of more than one second.
        // This is read before FixedUpdate's air branch resets TimeG to 0.
        if (TimeG > 40 && RodzajSmoka == 0) {
          Master.instance.SizePlamka = 20;
          Transform Plam = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.Plamka, new Vector3(trans.position.x, trans.position.y, -20), Quaternion.identity);
          Plam.eulerAngles = new Vector3(Plam.eulerAngles.x, Plam.eulerAngles.y, Random.Range(0, 360));
          Ile = 20;
        }
        if (RodzajSmoka == 2) {
          if (Mathf.Abs(Rig.velocity.y) > 100) {
            Master.instance.BSkala = 300;
            Master.instance.BTime = 1;
            PoolManager.Pools["P"].Spawn(ObiektyManager.instance.BombaNuke, trans.position, Quaternion.identity);
            Camera_T.instance.Shake(0.4f, 10);
            Camera_T.instance.Hit(1, 0, 50);
            AudioManager.instance.Audio3FromString("explo2", Random.Range(0.59f, 0.72f), 1);
            Master.instance.PartKol = Color.yellow;
            Master.instance.PartSize = 250;
            PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, transform.position, Quaternion.identity);
            Master.instance.SizePlamka = 50;
            Transform Plam = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.Plamka, new Vector3(trans.position.x, trans.position.y, -20), Quaternion.identity);
            Plam.eulerAngles = new Vector3(Plam.eulerAngles.x, Plam.eulerAngles.y, Random.Range(0, 360));
          }
        }
        PartEmiter.Emit(Ile);

        // Picks one of the first four IceChrup clips, so that array needs at least four entries.
        AudioManager.instance.Audio3S(AudioKontener.instance.IceChrup[Random.Range(0, 4)], Random.Range(0.89f, 1.22f), 0.3f);

        Anim.SetBool("Nurkuj", false);
        if (AnimWings != null && AnimWings.gameObject.activeInHierarchy) {
          AnimWings.SetBool("Nurkuj", false);
        }
        if (!Atak) {
          Anim.CrossFade("Wyskok", 0.1f);
          if (AnimWings != null && AnimWings.gameObject.activeInHierarchy) {
            AnimWings.CrossFade("Wyskok", 0.1f);
          }
        }

        int Klip = 0;
        // When the chance passes, it plays a different PrincesArack clip from the last one. The
        // do-while needs at least two clips to find a different index.
        if (ExtRandom<bool>.Chance(30, 70)) {
          do {
            Klip = Random.Range(0, AudioKontener.instance.PrincesArack.Length);
          }
          while (Klip == LastSoundId);
          LastSoundId = Klip;
          AudioManager.instance.Audio1FromString(AudioKontener.instance.PrincesArack[Klip], 1, 0.5f);
        }
        Trail__.Emit = false;
        // Layer 12 is the out-of-touch layer used elsewhere, and it is kept off while in layer-16
        // terrain.
        if (!Kolizja16) {
          gameObject.layer = 12;
        }
        // Exit impulse along the current direction of motion, with magnitude 10 + TimeG/20. After
        // 2 s under ground (TimeG 80), that is 14. Stays of 0.25 s or less (TimeG 10) get none.
        Vector3 Nor = Rig.velocity.normalized;
        if (TimeG > 10) {
          Rig.AddForce(new Vector2(Nor.x, Nor.y) * (10 + TimeG / 20), ForceMode2D.Impulse);
        }
      }
    }
  }

  public bool BylSwipe = false;
  /// <summary>
  /// Set on every underground fixed step and cleared when landing on a surface. While it is true,
  /// leaving the surface does not turn Suszuje off.
  /// </summary>
  bool BylPodZiemia = false;
  public bool underGroundTemp = false;
  public int LastSoundId = 0;
  /// <summary>
  /// Setter switches the face: 1 while attacking, 0 otherwise. It calls ZmienTwarz only when the
  /// face actually changes.
  /// </summary>
  public bool wAtaku {
    get {
      return wAtakuTemp;
    }

    set {
      wAtakuTemp = value;
      if (wAtakuTemp && MinySkr != null && MinySkr.Mina != 1) {
        MinySkr.ZmienTwarz(1);
      }
      if (!wAtakuTemp && MinySkr != null && MinySkr.Mina != 0) {
        MinySkr.ZmienTwarz(0);
      }
    }
  }

  public bool wAtakuTemp = false;
  public bool LataT = false;
  /// <summary>
  /// Setter pushes the same "Lata" bool to the model animator and to the wing animator when the
  /// wings are active.
  /// </summary>
  public bool Lata {
    get {
      return LataT;
    }

    set {
      LataT = value;

      if (LataT) {
        Anim.SetBool("Lata", LataT);
        if (AnimWings != null && AnimWings.gameObject.activeInHierarchy) {
          AnimWings.SetBool("Lata", LataT);
        }
      }

      if (!LataT) {
        Anim.SetBool("Lata", LataT);
        if (AnimWings != null && AnimWings.gameObject.activeInHierarchy) {
          AnimWings.SetBool("Lata", LataT);
        }
      }
    }
  }

  public Transform AnimKont;
  public int KierT = 0;
  /// <summary>
  /// Update sets this from the sign of the x speed. The first assignment also captures
  /// Anim.transform as AnimKont and adds 180 to x on it, the head and every segment. WagonLista
  /// must already be built.
  /// </summary>
  public int Kier {
    get {
      return KierT;
    }

    set {
      KierT = value;

      if (AnimKont == null) {
        AnimKont = Anim.transform;
        AnimKont.localEulerAngles = new Vector3(AnimKont.localEulerAngles.x + 180, AnimKont.localEulerAngles.y, AnimKont.localEulerAngles.z);
        Glowa.localEulerAngles = new Vector3(Glowa.localEulerAngles.x + 180, Glowa.localEulerAngles.y, Glowa.localEulerAngles.z);

        foreach (KulaOgon Kon in WagonLista) {
          Kon.Kontener.localEulerAngles = new Vector3(Kon.Kontener.localEulerAngles.x + 180, Kon.Kontener.localEulerAngles.y, Kon.Kontener.localEulerAngles.z);
        }
      }

      // Facing is then set as an absolute x angle on the model, the head and each segment
      // container.
      if (Kier == -1) {
        AnimKont.localEulerAngles = new Vector3(-180, AnimKont.localEulerAngles.y, AnimKont.localEulerAngles.z);
        Glowa.localEulerAngles = new Vector3(-180, Glowa.localEulerAngles.y, Glowa.localEulerAngles.z);

        foreach (KulaOgon Kon in WagonLista) {
          Kon.Kontener.localEulerAngles = new Vector3(-180, Kon.Kontener.localEulerAngles.y, Kon.Kontener.localEulerAngles.z);
        }
      }

      if (Kier == 1) {
        Glowa.localEulerAngles = new Vector3(180, Glowa.localEulerAngles.y, Glowa.localEulerAngles.z);
        AnimKont.localEulerAngles = new Vector3(180, AnimKont.localEulerAngles.y, AnimKont.localEulerAngles.z);

        foreach (KulaOgon Kon in WagonLista) {
          Kon.Kontener.localEulerAngles = new Vector3(180, Kon.Kontener.localEulerAngles.y, Kon.Kontener.localEulerAngles.z);
        }
      }
    }
  }

  /// <summary>
  /// Time spent under ground, counted at 40 per second. The air branch of FixedUpdate resets it to
  /// 0.
  /// </summary>
  public float TimeG;
  /// <summary>
  /// Set while touch is held. Under ground it selects the dive branch over the rise branch.
  /// </summary>
  public bool Dotyk;
  /// <summary>
  /// Radius of the ground check in FixedUpdate. It is the full RadiousKolSet while touch is held
  /// and 0.9 of it after release, so a radius of 10 becomes 9.
  /// </summary>
  public float RadiiusKol;
  public Transform Srodek;
  public Transform trans;

  public bool DotykaPowierzchni = false;
  public Animator Anim;

  public Animator AnimWings;
  /// <summary>
  /// Raised with true when touch begins and with false on each landing in Dzwieki.
  /// </summary>
  public event _jestDotyk JestDotyk;

  public delegate void _jestDotyk(bool JestDotyk);

  public AudioClip Snow;
  public AudioClip PozZiemiaA;
  public bool SuszujeTemp = false;
  /// <summary>
  /// Clearing this plays the snow impact sound.
  /// </summary>
  public bool Suszuje {
    get {
      return SuszujeTemp;
    }

    set {
      SuszujeTemp = value;
      if (!SuszujeTemp) {
        AudioManager.instance.Audio2S(AudioKontener.instance.SnowImpact, Random.Range(0.89f, 1.22f), 0.3f);
      }
    }
  }

  float Vel;
  float SpeedY;
  float SpeedYEasing;
  float CzasCofania;

  public LayerMask Layer16;
  public bool KolizjaTeren16 = false;
  public Transform Obiekt16;
  public Transform Czujka16;
  public bool Kolizja16Temp = false;
  public bool Kolizja16 {
    get {
      return Kolizja16Temp;
    }

    set {
      Kolizja16Temp = value;
    }
  }

  public bool TOUCHtemp = false;
  public Transform myWings;
  public Miny MinySkr;
  public bool Zabity = false;
  public bool BoostOnT = false;
  /// <summary>
  /// Setter: turning on starts the fire trail and PowerUp(400), or extends a boost already running.
  /// Turning off stops the trail and clears PokonajLawe.
  /// </summary>
  public bool BoostOn {
    get {
      return BoostOnT;
    }

    set {
      // Earlier value, used to tell a new boost from one already running.
      bool Trwal = BoostOnT;
      BoostOnT = value;
      if (BoostOnT) {
        PokonajLawe = true;
        TrailGrrrOgien.Emit = true;
        TrailGrrrOgien.GetComponent<AudioSource>().enabled = true;
        // A boost still running only gets its countdown reset, so one coroutine counts it down.
        if (Trwal) {
          Liczba = 100;
        }
        else {
          StartCoroutine(PowerUp(400));
        }
      }
      else {
        PokonajLawe = false;
        TrailGrrrOgien.Emit = false;
        TrailGrrrOgien.GetComponent<AudioSource>().enabled = false;
      }
    }
  }

  /// <summary>
  /// Write-only alias that routes through the TOUCH setter.
  /// </summary>
  public bool TouchIs {
    set {
      TOUCH = value;
    }
  }

  /// <summary>
  /// Setter: a press raises JestDotyk(true), moves to layer 10 and starts the attack face. A
  /// release shrinks the ground radius and, above ground, ends the dive pose, layer 10 and the
  /// attack.
  /// </summary>
  public bool TOUCH {
    get {
      return TOUCHtemp;
    }

    set {
      // After death a press leaves TOUCHtemp unchanged, but the release block below still runs if
      // it was already false.
      if (!Zabity) {
        TOUCHtemp = value;
        if (TOUCHtemp) {

          if (JestDotyk != null) {
            JestDotyk(true);

          }

          Dotyk = true;
          gameObject.layer = 10;

          if (!wAtaku) {
            wAtaku = true;
          }
        }
      }

      if (!TOUCHtemp) {
        Dotyk = false;
        // The smaller radius needs a deeper overlap to count as under ground until touch is held
        // again.
        RadiiusKol = RadiousKolSet * 0.9f;

        if (Anim.GetBool("Nurkuj") && !underGround) {
          Anim.SetBool("Nurkuj", false);
          if (AnimWings != null && AnimWings.gameObject.activeInHierarchy) {
            AnimWings.SetBool("Nurkuj", false);
          }
        }

        if (!underGround) {
          gameObject.layer = 12;
        }

        if (wAtaku && !underGround) {
          wAtaku = false;
        }
      }
    }
  }
  public bool PodZiemiaBool = false;
  public int klatki = 0;
  public bool PodZiemiaOld = false;
  private bool PodZiemiaOld1 = false;
  private bool PodZiemiaOld0 = false;
  public bool PodZiemiaNew = false;
  /// <summary>
  /// Builds the animated model from a Resources prefab. It must run before any setter, since they
  /// all use Anim, and before FixedUpdate, which uses Rig.
  /// </summary>
  private void Awake() {
    print("AeakeSmok");
    var PrefabSmoka = Instantiate(Resources.Load("Prefab/PrincesAnim", typeof(Transform)) as Transform, transform.position, Quaternion.identity);
    Anim = PrefabSmoka.gameObject.GetComponent<Animator>();
    Rig = this.gameObject.GetComponent<Rigidbody2D>();
  }
  public LayerMask whatIsGround;
  public float RadiousKolSet;

  /// <summary>
  /// Coroutine Start: the setup steps all run before its only yield, so they finish before the
  /// first Update.
  /// </summary>
  IEnumerator Start() {
    Master.instance.MamMagnez = false;
    // Uses the RadiiusKol value set in the inspector, since RadiousKolSet is read later.
    bool CzyPodZiem2 = Physics2D.OverlapCircle(transform.position, RadiiusKol, whatIsGround);
    if (CzyPodZiem2) {
      gameObject.layer = 10;
    }

    if (OnStartRozwalacz) {
      Rozwalacz = true;
    }
    // Maps weapon levels 0 to 6 to sword strengths 3, 5, 8, 15, 20, 30 and 40. Other values keep
    // the inspector value.
    if(PlayerManager.instance.KtoryMiecz == 0) {
      MocMiecza = 3;

    } else if(PlayerManager.instance.KtoryMiecz == 1) {
      MocMiecza = 5;

    } else if(PlayerManager.instance.KtoryMiecz == 2) {
      MocMiecza = 8;

    } else if(PlayerManager.instance.KtoryMiecz == 3) {
      MocMiecza = 15;

    } else if(PlayerManager.instance.KtoryMiecz == 4) {
      MocMiecza = 20;

    } else if(PlayerManager.instance.KtoryMiecz == 5) {
      MocMiecza = 30;

    } else if(PlayerManager.instance.KtoryMiecz == 6) {
      MocMiecza = 40;

    }
    
    PartOwca = (Transform)Resources.Load("Prefab/PExploOwca", typeof(Transform));

    // The collider radius becomes the base for both the ground radius and the 1.1 times larger
    // contact radius.
    RadiousKolSet = GetComponent<CircleCollider2D>().radius;

    StworzKoszDoSkaowania();


    // Takes the oxygen bar from Master. The underground setter and FixedUpdate use it from here
    // on.
    TlenPrel = Master.instance.PrelTlen;
    Master.instance.CamAudioListener.enabled = false;
    print("PRzedInstance");
    instance = this;

    PartikleGround.enableEmission = false;

    // Own hurt sprites go in first, and StworzenieWagonow appends each segment's sprites.
    if (Ranny.Length > 0) {
      foreach (GameObject Ran in Ranny) {
        RannySprite.Add(Ran);
      }
    }

    // trans must be set before StworzenieWagonow, which spawns segments at trans.position.
    trans = transform;

    Trail__Dym.GetComponent<Renderer>().sortingLayerName = "Plan3";
    Trail__Dym.GetComponent<Renderer>().sortingOrder = 5;
    print("StworzenieWagonow");
    // Builds the chain; the Kier setter and AtakE later use WagonLista.
    StworzenieWagonow();

    // Hides every hurt sprite, including those the segments added.
    if (RannySprite.Count > 0) {
      foreach (GameObject Ran in RannySprite) {
        Ran.SetActive(false);
      }
    }
    yield return new WaitForSeconds(0.5f);
  }

  public float Liczba = 100;

  IEnumerator Strzelanie() {
    while (true) {
      yield return new WaitForSeconds(0.3f);
    }
  }

  /// <summary>
  /// A coroutine cannot start on an inactive object, so the flash is skipped then while the sound
  /// still plays.
  /// </summary>
  public void Hurt() {
    AudioManager.instance.Audio1FromString("HurtArgh", Random.Range(0.78f, 1.22f), 1);
    if (gameObject.activeInHierarchy) {
      StartCoroutine(HurtE());
    }
  }

  /// <summary>
  /// Flashes the hurt sprites on and off three times over 0.24 s and leaves them hidden.
  /// </summary>
  IEnumerator HurtE() {
    foreach (GameObject Ran in RannySprite) {
      Ran.SetActive(true);
    }
    yield return new WaitForSeconds(0.05f);
    foreach (GameObject Ran in RannySprite) {
      Ran.SetActive(false);
    }
    yield return new WaitForSeconds(0.05f);
    foreach (GameObject Ran in RannySprite) {
      Ran.SetActive(true);
    }
    yield return new WaitForSeconds(0.03f);
    foreach (GameObject Ran in RannySprite) {
      Ran.SetActive(false);
    }
    yield return new WaitForSeconds(0.03f);
    foreach (GameObject Ran in RannySprite) {
      Ran.SetActive(true);
    }
    yield return new WaitForSeconds(0.03f);
    foreach (GameObject Ran in RannySprite) {
      Ran.SetActive(false);
    }
  }

  /// <summary>
  /// Spawns one pooled projectile at the muzzle position and rotation.
  /// </summary>
  void Fire() {
    PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PociskPref, Lufa.position, Lufa.rotation);
  }

  GameObject LastWagon;

  /// <summary>
  /// Instantiates Wagon[i] for each i below IleWagonow, so Wagon needs at least that many entries.
  /// Each segment is linked to this object or to the previous segment.
  /// </summary>
  void StworzenieWagonow() {
    // LastWagon is set at the end of each pass, and the else branch relies on it for i of 1 or
    // more.
    for (int i = 0; i < IleWagonow; i++) {

      GameObject WagonTemp = GameObject.Instantiate(Wagon[i], trans.position, Quaternion.identity);
      KulaOgon KOW = WagonTemp.GetComponent<KulaOgon>();
      KOW.KulkaSkr = this;
      KOW.enabled = true;
      KOW.id = i;
      WagonLista.Add(KOW);


      //Tarcze

      if (KOW.KontPancerz != null) {
        // Armor holders are registered only when a Pancerz instance exists.
        if (Pancerz.instance != null) {
          Pancerz.instance.PancKont.Add(KOW.KontPancerz);
        }
      }

      // Pop-in scale with a stagger of i/15 s, so segment 6 starts 0.4 s after segment 0. This
      // also changes Go's default ease type for every later tween.
      if (JestemPoerUp) {

        KOW.SprajktKont.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Go.defaultEaseType = GoEaseType.ElasticOut;
        Go.to(KOW.SprajktKont, 0.9f, new GoTweenConfig().scale(new Vector3(1f, 1f, 1f), false).setDelay(i / 15f));
      }

      //RannySprite
      foreach (GameObject Ran in KOW.Ranny) {
        RannySprite.Add(Ran);
      }

      if (KOW.Siodlo) {
        Siodelka.Add(KOW);
      }

      if (i == GdzieKsiezniczka) {
        Anim.transform.parent = WagonLista[i].SiedzDlaKsiezni;
        Anim.transform.localPosition = new Vector3(0, 0, 0);
      }

      // The first segment follows this object's position and takes its rotation from Srodek, which
      // Update points along the velocity.
      if (i == 0) {
        KOW.target = gameObject.transform;
        KOW.targetRot = Srodek;

      }
      else {

        if (i == GdzieWings) {
          myWings.transform.parent = WagonTemp.transform;
          myWings.transform.localPosition = Vector3.zero;
          myWings.transform.localScale = new Vector3(2f, 2f, 2f);
        }

        KOW.target = LastWagon.transform;
        KOW.targetRot = LastWagon.transform;
      }


      // Each segment's lag comes from Opoznienie.
      KOW.TimeDamp = Opoznienie;
      LastWagon = WagonTemp;
    }

    // Applies the first upgrade entry to the armor once every holder is registered.
    if (Pancerz.instance != null) {
      Pancerz.instance.KtoryPancerz(DataCR.instance.UgradeItems[0]);
    }
  }

  /// <summary>
  /// Seats a new rider on the first free saddle in Siodelka. The rider and the saddle are linked
  /// both ways, and the rider is parented to the saddle's Zaczep.
  /// </summary>
  public void KsiazeZlapany() {
    for (int i = 0; i < Siodelka.Count; i++) {
      if (Siodelka[i].Zajete == false) {

        Siodelka[i].Zajete = true;

        Transform Ksiazetemp = Instantiate(KsiazeNaSmoku, Siodelka[i].transform.position, Siodelka[i].transform.rotation);

        Ksiaze Ksiaz = Ksiazetemp.GetComponent<Ksiaze>();

        zebrKsiazeta.Add(Ksiaz);

        Ksiaz.KulaOgon = Siodelka[i];
        Ksiaz.KulkaSkr = this;
        Ksiaz.WlaczLudka();

        Ksiazetemp.transform.parent = Siodelka[i].Zaczep.transform;
        Siodelka[i].KsiazeWsiodle = Ksiaz;

        Ksiazetemp.transform.localPosition = Vector3.zero;

        break;

      }
    }

    print("NieMaWiecejMiejsc");
  }

  /// <summary>
  /// Subscribes to the touch events. Wyl removes the same handlers on disable and destroy, so
  /// re-enabling does not stack them.
  /// </summary>
  private void OnEnable() {
    EasyTouch.On_Swipe += On_Swipe;
    EasyTouch.On_TouchUp += On_TouchUp;
  }

  private void OnDisable() {
    Wyl();
  }

  private void OnDestroy() {
    Wyl();
  }

  private void Wyl() {
    EasyTouch.On_Swipe -= On_Swipe;
    EasyTouch.On_TouchUp -= On_TouchUp;
  }

  void On_Swipe(Gesture gesture) {

  }

  void On_TouchStart(Gesture gesture) {
    Dotyk = true;
    gameObject.layer = 10;
  }

  /// <summary>
  /// Clears BylSwipe on every touch release.
  /// </summary>
  void On_TouchUp(Gesture gesture) {
    BylSwipe = false;
  }

  void On_TouchDown(Gesture gesture) {
    RadiiusKol = RadiousKolSet;

    if (gameObject.layer == 12 && !underGround) {
      Dotyk = true;
      gameObject.layer = 10;
    }

    if (!underGround) {
      Rig.AddForce(new Vector2(0, SilaTouchWDolwLot), ForceMode2D.Impulse);
      Rig.velocity = new Vector2(Rig.velocity.x * 0.99f, Rig.velocity.y);
    }
  }

  /// <summary>
  /// Called every frame. The A key drives TOUCH here, and FixedUpdate acts on the held state.
  /// </summary>
  void Update() {
    if (Mathf.Abs(Rig.velocity.y) < -200) {
      Rig.velocity = new Vector2(Rig.velocity.x, Rig.velocity.y * 0.99f);
    }

    if (Input.GetKeyDown(KeyCode.A)) {
      TOUCH = true;
      KierunekP = -1;
    }
    if (Input.GetKeyUp(KeyCode.A)) {
      TOUCH = false;
    }

    // Facing changes only when not flying and only beyond plus or minus 1 of x speed. Between
    // those values the last facing stays.
    if (Rig.velocity.x < -1 && !Lata && Kier != -1) {
      Kier = -1;
    }
    if (Rig.velocity.x > 1 && !Lata && Kier != 1) {
      Kier = 1;
    }

    // Points Srodek along the velocity. At (100, 100) the angle is 45 degrees.
    Vector3 Dir = Rig.velocity;

    var heading = new Vector2(Dir.x, Dir.y);
    float Kat = Mathf.Atan2(heading.y, heading.x) * Mathf.Rad2Deg;
    // Near zero speed the direction is meaningless, so the old angle is kept.
    if (Rig.velocity.magnitude > 1) {
      Srodek.eulerAngles = new Vector3(Srodek.eulerAngles.x, Srodek.eulerAngles.y, Kat);
    }


    // The order matters: Dzwieki updates the surface flags that FixedUpdate reads, and
    // SprWjakimObJest uses the Naliczanie that FixedUpdate presets.
    Dzwieki();
    SprWjakimObJest();
    SprawdzajPredkosc();



    // Smooths the underground flag. PodZiemiaNew lags PodZiemiaBool by one frame, and PodZiemiaOld
    // stays true until the fourth Update in a row with PodZiemiaNew false (klatki 1, 2, 3, then 4
    // > 3).
    if (PodZiemiaNew) {
      PodZiemiaOld = PodZiemiaNew;
      klatki = 0;
    }
    else if(PodZiemiaOld) {
      klatki++;
      if(klatki > 3) {
        PodZiemiaOld = PodZiemiaNew;
      }
    }
    PodZiemiaNew = PodZiemiaBool;
  }

  public bool NaZiemi;
  public bool PodZiemiaB;

  /// <summary>
  /// Tracks surface contact with a circle of 1.1 times the collider radius. It sorts three states
  /// (on the surface, in the ground, in the air) and handles each transition once, using NaZiemi
  /// and PodZiemiaB.
  /// </summary>
  void Dzwieki() {
    DotykaPowierzchni = Physics2D.OverlapCircle(trans.position, RadiousKolSet * 1.1f, whatIsGround);
    if (DotykaPowierzchni && !underGround) {
      // Running on a surface above ground pushes forward each frame and ends flying.
      Rig.AddForce(new Vector2(SpeedPoZiemi + Master.instance.Przyspieszenie, 0), ForceMode2D.Force);
      if (Lata) {
        Lata = false;
      }
    }

    if (!Suszuje && DotykaPowierzchni) {
      Suszuje = true;
    }

    // Coming up out of the ground keeps Suszuje set, so the impact sound is not replayed.
    if (Suszuje && !DotykaPowierzchni && !BylPodZiemia) {
      Suszuje = false;
    }

    // Landing: the NaZiemi guard plays the hit sound, a random impact animation (0, 1 or 2,
    // skipped during an attack) and the snow loop once per landing.
    if (DotykaPowierzchni && !PodZiemiaBool) {
      GetComponent<AudioSource>().mute = false;

      if (!NaZiemi) {
        BylPodZiemia = false;

        AudioManager.instance.Audio3S(AudioKontener.instance.SnowHit[Random.Range(0, 3)], Random.Range(0.89f, 1.22f), 0.3f);

        // The integer Random.Range excludes 3, so Ile is 0, 1 or 2. SnowHit needs at least three
        // clips.
        int Ile = Random.Range(0, 3);

        if (!Atak) {
          if (Ile == 0) {
            Anim.CrossFade("Uderzenie", 0.2f);

          }
          else if (Ile == 1) {
            Anim.CrossFade("Uderzenie2", 0.2f);
          }
          else if (Ile == 2) {
            Anim.CrossFade("Uderzenie3", 0.2f);
          }
        }

        if (JestDotyk != null) {
          JestDotyk(false);
        }

        if (AnimWings != null && AnimWings.gameObject.activeInHierarchy) {
          AnimWings.SetBool("Biegnie", true);
        }
        NaZiemi = true;
        PodZiemiaB = false;

        GetComponent<AudioSource>().clip = Snow;
        GetComponent<AudioSource>().Play();



      }
    }
    else if (DotykaPowierzchni && PodZiemiaBool) {
      // Entering the ground switches the loop clip to PozZiemiaA once per entry, using the
      // PodZiemiaB guard.
      GetComponent<AudioSource>().mute = false;
      if (!PodZiemiaB) {
        if (AnimWings != null && AnimWings.gameObject.activeInHierarchy) {
          AnimWings.SetBool("Biegnie", false);
        }
        NaZiemi = false;
        PodZiemiaB = true;

        GetComponent<AudioSource>().clip = PozZiemiaA;
        GetComponent<AudioSource>().Play();
      }
    }
    else if (!DotykaPowierzchni && !PodZiemiaBool) {
      // No contact in either circle means flight: the animation is set to flying, the loop sound
      // is muted and the landing guard is reset.
      if (!Lata) {
        Lata = true;
      }
      GetComponent<AudioSource>().mute = true;
      NaZiemi = false;
    }
  }

  float OdlTemp = 100;
  int Naliczanie = 0;

  private Vector3 LastPoz;

  /// <summary>
  /// In layer-16 terrain it drops a mark every 8 units travelled and samples the collider under
  /// Czujka16 periodically, with the trail off. On leaving, the trail is restored.
  /// </summary>
  void SprWjakimObJest() {
    OdlTemp = Vector3.Distance(trans.position, LastPoz);
    // LastPoz moves only when a mark could be dropped, so the 8-unit spacing is measured from the
    // last check point.
    if (OdlTemp > 8) {
      LastPoz = trans.position;
      if (KolizjaTeren16) {
        Transform Plamka = PoolManager.Pools["P"].Spawn(Master.instance.Plamki[0], trans.position, Quaternion.identity);
        Plamka.eulerAngles = new Vector3(Plamka.eulerAngles.x, Plamka.eulerAngles.y, Random.Range(-360, 360));
      }
    }

    if (KolizjaTeren16) {
      Naliczanie++;
      Trail__.Emit = false;
      // Samples every 11th frame. FixedUpdate presets the counter to 8 on entry, so the first
      // sample comes on the third frame (9, 10, 11 > 10).
      if (Naliczanie > 10) {
        Naliczanie = 0;
        obietky = Physics2D.OverlapPoint(Czujka16.position, Layer16);
      }
    }
    else {
      // The trail is turned back on only if a collider was sampled during the stay.
      if (obietky != null) {
        obietky = null;
        Trail__.Emit = true;
      }
    }
  }

  public Collider2D obietky;

  /// <summary>
  /// Uses a threshold of 400 in both directions. A speed of exactly 400 leaves the flag unchanged.
  /// </summary>
  void SprawdzajPredkosc() {
    if (Rig.velocity.magnitude > 400 && !SuperSpeed) {
      SuperSpeed = true;
    }

    if (Rig.velocity.magnitude < 400 && SuperSpeed) {
      SuperSpeed = false;
    }
  }

  /// <summary>
  /// Soft limits: it scales speed by 0.99 or nudges it by 1 per fixed step, never cutting it off at
  /// once.
  /// </summary>
  void LimityPredkosci() {
    if (Mathf.Abs(Rig.velocity.x) > MaxSpeedX) {
      Rig.velocity = new Vector2(Rig.velocity.x * 0.99f, Rig.velocity.y);
    }

    if (Mathf.Abs(Rig.velocity.y) < MaxSpeedY) {
      Rig.velocity = new Vector2(Rig.velocity.x, Rig.velocity.y * 0.99f);
    }

    if (Mathf.Abs(Rig.velocity.x) < MinSpeedX) {
      Rig.velocity = new Vector2(Rig.velocity.x + 1, Rig.velocity.y);
    }
  }

  Vector2 OstatniaPredkosc;
  public float VelPRzed = 0;
  public Vector2 VelPrzedFood;

  /// <summary>
  /// Runs on every physics step. It clamps speed, samples ground and terrain, applies the
  /// held-touch dive, drives the underground transitions, then applies underground or air forces.
  /// </summary>
  void FixedUpdate() {
    LimityPredkosci();

    SpeedYEasing = Mathf.SmoothDamp(SpeedYEasing, SpeedY, ref Vel, 0.5f);

    // Ground overlap with the touch-dependent radius; this is the source of every underground
    // transition.
    PodZiemiaBool = Physics2D.OverlapCircle(trans.position, RadiiusKol, whatIsGround);

    // Layer-16 terrain check with a fixed radius of 4 around Czujka16.
    KolizjaTeren16 = Physics2D.OverlapCircle(Czujka16.position, 4, Layer16);
    if (TOUCH) {

      // A held touch while moving slowly in KierunekP adds 20 to x speed and zeroes y speed: 5
      // becomes 25.
      if (KierunekP == 1) {
        if (Rig.velocity.x <= 10) {
          Rig.velocity = new Vector2(Rig.velocity.x + 20, 0);
        }
      }
      if (KierunekP == -1) {
        if (Rig.velocity.x >= -10) {
          Rig.velocity = new Vector2(Rig.velocity.x - 20, 0);
        }
      }

      RadiiusKol = RadiousKolSet;

      if (!Anim.GetBool("Nurkuj")) {
        Anim.SetBool("Nurkuj", true);
        if (AnimWings != null && AnimWings.gameObject.activeInHierarchy) {
          AnimWings.SetBool("Nurkuj", true);
        }
      }

      if (gameObject.layer == 12 && !underGround) {
        Dotyk = true;
        gameObject.layer = 10;
      }

      if (!underGround) {
        Rig.AddForce(new Vector2(0, SilaTouchWDolwLot), ForceMode2D.Force);
        Rig.velocity = new Vector2(Rig.velocity.x * 0.99f, Rig.velocity.y);
      }
    }

    // On entering layer-16 terrain, Naliczanie is preset so that the first sample comes soon.
    if (!Kolizja16 && KolizjaTeren16) {
      Kolizja16 = true;
      Naliczanie = 8;
    }
    if (Kolizja16 && !KolizjaTeren16) {
      Kolizja16 = false;
    }

    // The underground flag is updated before the TimeG reset in the air branch below, so the exit
    // effects still see the full TimeG.
    if (PodZiemiaBool && !underGround) {
      underGround = true;
      Trail__.Emit = true;
    }

    if(!PodZiemiaBool && underGround) {
      underGround = false;
    }

    // Upward speed in the air shrinks by Skocznosc each step while nothing is being touched.
    if (!PodZiemiaBool) {
      if (Rig.velocity.y > 2 && !DotykaPowierzchni) {
        Rig.velocity = new Vector2(Rig.velocity.x, Rig.velocity.y * Skocznosc);
      }
    }

    if (underGround) {

      // Light drag only above 200: 300 becomes 299.7 per step.
      if (Mathf.Abs(Rig.velocity.x) > 200) {
        Rig.velocity = new Vector2(Rig.velocity.x * 0.999f, Rig.velocity.y);
      }
                      

      BylPodZiemia = true;

      // Compares the signed x speed, so leftward motion is always below the threshold and gets
      // pushed in the KierunekP direction.
      if (Rig.velocity.x < MinSpeedXPodZiem && TimeG > 10) {

        if (KierunekP == 1) {
          Rig.AddForce(new Vector2(MinSpeedXPodZiem, 0), ForceMode2D.Force);
        }
        else {
          Rig.AddForce(new Vector2(-MinSpeedXPodZiem, 0), ForceMode2D.Force);
        }

      }
      // Dive: it damps rising, slows falls faster than 100 by 5% per step, and pushes down in
      // proportion to x speed.
      if (Dotyk) {
        if (Rig.velocity.y > 0) {   
          Rig.velocity = new Vector2(Rig.velocity.x, Rig.velocity.y * 0.89f);
        }

        if (Rig.velocity.y < -100) {
          Rig.velocity = new Vector2(Rig.velocity.x, Rig.velocity.y * 0.95f);
        }

        Rig.AddForce(new Vector2(0, -Rig.velocity.x * SilaNurka), ForceMode2D.Force);
      }
      else {
        // Rise: upward speed is damped by 2% per step while a force lifts the body.
        if (Rig.velocity.y > 0) {
          Rig.velocity = new Vector2(Rig.velocity.x, Rig.velocity.y * 0.98f);
        }

        // TimeG is raised to at least 50. With TimeG 20 and x speed 100, the force is 450 + 50 +
        // 300 = 800.
        float TTimeG = TimeG;
        if (TTimeG < 50) {
          TTimeG = 50;
        }

        Rig.AddForce(new Vector2(ExtraSpeedUnderGr, SilaWybicZZiem + TTimeG + Rig.velocity.x * 3), ForceMode2D.Force);
      }
      // Time.deltaTime inside FixedUpdate is the fixed step, so TimeG gains 40 per second of
      // physics time.
      TimeG += 40 * Time.deltaTime;

      Tlen -= 0.4f * Time.deltaTime;
      TlenPrel.fillAmount = Tlen;
      if (Tlen <= 1 && !TlenPrel.gameObject.activeSelf) {
        TlenPrel.gameObject.SetActive(true);
      }

      // At empty, each hit costs 0.05 life and refills only 0.05 oxygen. That drains again in
      // about 0.125 s, so under ground life falls about 0.4 per second.
      if (Tlen <= 0) {
        PlayerManager.instance.Life -= 0.05f;
        Tlen += 0.05f;
        AudioManager.instance.Audio2StringArrayRand(AudioKontener.instance.RykSmoka, Random.Range(0.89f, 1.22f), 0.7f);
        Camera_T.instance.Shake(0.5f, 5);
      }
    }
    else {
      // In the air with no surface contact, fast x speed is damped and the constant vertical force
      // is applied.
      if (!DotykaPowierzchni) {
        if (Rig.velocity.x > 150) {
          if (Mathf.Abs(Rig.velocity.x) > 150) {
            Rig.velocity = new Vector2(Rig.velocity.x * 0.999f * SpowalniaczXgdyWlocie, Rig.velocity.y);
          }
        }

        Rig.AddForce(new Vector2(0, SilaUpGdyWLotcie), ForceMode2D.Force);
      }
      // Leaving the ground resets the underground timer that the exit effects read.
      TimeG = 0;
    }
  }
  /// <summary>
  /// Starts the death: Zabity makes touch presses ignored, the camera centres on the body, and
  /// physics stops. AnimZabity then breaks up the chain.
  /// </summary>
  public void KoniecZycia() {
    Master.instance.PrelTlen.gameObject.SetActive(false);
    Master.instance.DoSakowania.transform.position = trans.position;

    Zabity = true;
    Camera_T.instance.wycentrujKAm = true;
    Camera_T.instance.target = gameObject.transform;
    Camera_T.instance.ZoomInG = 20;
    Camera_T.instance.dampTime = 0.1f;
    Camera_T.instance.SpeedXOffset = 0.1f;


    // Saved for the skull launch at the end of AnimZabity, since the body turns kinematic next.
    OstatniaPredkosc = Rig.velocity;
    Trail__.transform.parent = Master.instance.DoSakowania.transform;
    Trail__.Emit = false;
    Rig.isKinematic = true;

    foreach (KulaOgon WagonM in WagonLista) {
      WagonM.enabled = false;
    }
    StartCoroutine(AnimZabity());
  }

  /// <summary>
  /// Leaves the game without effects: this object and every segment, last to first, are hidden and
  /// moved under the container.
  /// </summary>
  public void WyjscieZgry() {

    gameObject.SetActive(false);
    gameObject.transform.parent = Master.instance.DoSakowania.transform;

    for (int i = WagonLista.Count - 1; i >= 0; i--) {
      WagonLista[i].transform.parent = Master.instance.DoSakowania.transform;
      WagonLista[i].gameObject.SetActive(false);
    }

  }

  /// <summary>
  /// Replaces the container that holds objects removed from play. Destroying the old GameObject
  /// also destroys everything parented under it.
  /// </summary>
  void StworzKoszDoSkaowania() {
    GameObject NowySchowek = new GameObject();
    NowySchowek.name = "DoSkaowania";

    if (Master.instance.DoSakowania != null) {
      Destroy(Master.instance.DoSakowania);
    }
    Master.instance.DoSakowania = NowySchowek;
  }

  /// <summary>
  /// Death sequence: it stops the component, then one segment at a time it hides the segment,
  /// spawns blood and bone pieces and plays a rising tone. Last it hides this object and drops the
  /// skull.
  /// </summary>
  IEnumerator AnimZabity() {

    Transform Krew = (Transform)Resources.Load("Prefab/GKrew", typeof(Transform));
    Transform KrewSprite = ObiektyManager.instance.KrewBigSprite;
    Transform Kosc0 = (Transform)Resources.Load("Prefab/Kosc0", typeof(Transform));
    Transform Kosc1 = (Transform)Resources.Load("Prefab/Kosc1", typeof(Transform));
    Transform Kosc2 = (Transform)Resources.Load("Prefab/Kosc2", typeof(Transform));

    yield return new WaitForSeconds(0.05f);
    
    Transform ExploTemp = (Transform)Resources.Load("Prefab/ExploBlack", typeof(Transform));

    foreach (KulaOgon WagonM in WagonLista) {
      WagonM.enabled = false;
    }
    instance.Rig.isKinematic = true;
    Glowa.gameObject.SetActive(false);
    // Disabling the component stops Update and FixedUpdate, but this coroutine keeps running.
    enabled = false;

    yield return new WaitForSeconds(0.08f);

    AudioManager.instance.Audio3FromString("MonstDeth", 1, 1);

    Master.instance.SizePlamka = Random.Range(5, 20);
    Transform Plam = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.Plamka, transform.position, transform.rotation);
    Plam.eulerAngles = new Vector3(Plam.eulerAngles.x, Plam.eulerAngles.y, Random.Range(0, 360));

    for (int i = 0; i < WagonLista.Count; i++) {

      // At the second segment the model is detached and launched upward at 300 with half the x
      // speed. Its collider turns on only if it is not inside the ground.
      if (i == 1) {
        Anim.transform.parent = Master.instance.DoSakowania.transform;

        Princes PrincesTEMP = Anim.GetComponent<Princes>();
        bool KsiezniczkaPodZiem = Physics2D.OverlapPoint(WagonLista[i].transform.position, whatIsGround);
        if (!KsiezniczkaPodZiem) {
          Anim.GetComponent<Collider2D>().enabled = true;
        }
        else {
          PrincesTEMP.PodZiemia = true;
        }


        Rigidbody2D RIG2d = Anim.gameObject.AddComponent<Rigidbody2D>();

        RIG2d.gravityScale = 50;
        RIG2d.fixedAngle = true;
        RIG2d.velocity = new Vector2(Rig.velocity.x * 0.5f, 300);
        PrincesTEMP.enabled = true;

      }


      // The segment goes under the container first, so the next container replacement destroys it.
      WagonLista[i].transform.parent = Master.instance.DoSakowania.transform;
      WagonLista[i].gameObject.SetActive(false);

      PoolManager.Pools["P"].Spawn(Krew, WagonLista[i].transform.position, WagonLista[i].transform.rotation);
      WagonLista[i].transform.eulerAngles = new Vector3(WagonLista[i].transform.eulerAngles.x, WagonLista[i].transform.eulerAngles.y, Random.Range(-360, 360));

      if (Spalony) {
        Transform BPLIT = (Transform)Resources.Load("Prefab/BSpBig", typeof(Transform));
        PoolManager.Pools["P"].Spawn(BPLIT, WagonLista[i].transform.position, WagonLista[i].transform.rotation);

        Master.instance.PartDymKol = Color.black;
        PoolManager.Pools["P"].Spawn(ExploTemp, WagonLista[i].transform.position, Quaternion.identity);
      }

      // Pitch rises along the chain: with 10 segments it runs 0.5, 0.6 and up to 1.4.
      float Pitcz = 0.5f + (float)i / IleWagonow;
      AudioManager.instance.Audio2FromString("Burn_Jump", Pitcz, 1);

      if (Master.instance.Blood) {
        PoolManager.Pools["P"].Spawn(KrewSprite, WagonLista[i].transform.position, WagonLista[i].transform.rotation);
      }

      // Bones spawned inside the ground turn non-kinematic with their collider off and are thrown
      // up 50 to 500. Kosc2 in the open gets a gentler 50 to 150 and a fixed spin.
      bool CzyPodZiem = Physics2D.OverlapCircle(WagonLista[i].transform.position, RadiiusKol, whatIsGround);

      if (ExtRandom<bool>.SplitChance()) {
        Transform KoscTemp = PoolManager.Pools["P"].Spawn(Kosc1, WagonLista[i].transform.position, WagonLista[i].transform.rotation);
        if (CzyPodZiem) {
          KoscTemp.GetComponent<Rigidbody2D>().isKinematic = false;
          KoscTemp.GetComponent<Collider2D>().enabled = false;

          KoscTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(0, Random.Range(50, 500));
          KoscTemp.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-300, 300);
        }
        else {
          KoscTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(0, Random.Range(50, 500));
          KoscTemp.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-300, 300);
        }
      }
      else {
        Transform KoscTemp = PoolManager.Pools["P"].Spawn(Kosc2, WagonLista[i].transform.position, WagonLista[i].transform.rotation);
        if (CzyPodZiem) {
          KoscTemp.GetComponent<Rigidbody2D>().isKinematic = false;
          KoscTemp.GetComponent<Collider2D>().enabled = false;

          KoscTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(0, Random.Range(50, 500));
          KoscTemp.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-300, 300);

          Master.instance.SizePlamka = Random.Range(10, 30);
          Transform Plamka = PoolManager.Pools["P"].Spawn(ObiektyManager.instance.Plamka, WagonLista[i].transform.position, WagonLista[i].transform.rotation);
          Plamka.eulerAngles = new Vector3(Plamka.eulerAngles.x, Plamka.eulerAngles.y, Random.Range(0, 360));
        }
        else {
          KoscTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(0, Random.Range(50, 150));
          KoscTemp.GetComponent<Rigidbody2D>().angularVelocity = 250;
        }
      }

      // Spacing between segments: ten segments take about 0.85 s.
      yield return new WaitForSeconds(0.085f);
    }
    // No yield follows, so the skull and camera steps still run in this same step.
    gameObject.SetActive(false);

    Master.instance.CamAudioListener.enabled = true;
    gameObject.transform.parent = Master.instance.DoSakowania.transform;
    bool CzyPodZiem2 = Physics2D.OverlapCircle(transform.position, RadiiusKol, whatIsGround);

    Transform KGlowatemp = PoolManager.Pools["P"].Spawn(Kosc0, transform.position, Quaternion.identity);
    // In the ground the skull stays kinematic. In the open it flies with half the last x speed and
    // the last y speed plus 200.
    if (CzyPodZiem2) {
      KGlowatemp.GetComponent<Rigidbody2D>().isKinematic = true;
    }
    else {
      KGlowatemp.GetComponent<Rigidbody2D>().velocity = new Vector3(OstatniaPredkosc.x / 2, OstatniaPredkosc.y + 200);
      KGlowatemp.GetComponent<Rigidbody2D>().angularVelocity = 190;
    }

    Camera_T.instance.SpeedXOffset = 0.3f;
  }

  /// <summary>
  /// Holds x speed at Przyspieszenie on every physics step while Liczba drops from 100 at 10 per
  /// second, about 10 s. A repeat boost resets Liczba and lengthens the same run.
  /// </summary>
  IEnumerator PowerUp(float Przyspieszenie) {

    VelPRzed = Rig.velocity.x;
    Liczba = 100;
 
    while (Liczba > 0) {

      yield return new WaitForFixedUpdate();
      Liczba -= 10 * Time.deltaTime;
      Rig.velocity = new Vector2(Przyspieszenie, Rig.velocity.y);
    }
    // Ending goes through the setter, so the trail and PokonajLawe are cleared too.
    BoostOn = false;
  }

  /// <summary>
  /// Gives an impulse of 70 along the current direction, then brakes 0.1 s later through Hamuj when
  /// the object is active.
  /// </summary>
  public void AddSpeed() {
    Rig.AddForce(Rig.velocity.normalized * 70, ForceMode2D.Impulse);
    if (gameObject.activeSelf)
      StartCoroutine(Hamuj(0.1f));
  }

  IEnumerator Hamuj(float czas) {
    yield return new WaitForSeconds(czas);
    // Braking is light (1%) when Master.OldVel is under 300 and strong (20%) otherwise.
    if(Master.instance.OldVel < 300) { 
      Rig.velocity = new Vector2(Rig.velocity.x * 0.99f, Rig.velocity.y * 0.99f);
    } else {
      Rig.velocity = new Vector2(Rig.velocity.x * 0.8f, Rig.velocity.y * 0.8f);
    }
  }

  /// <summary>
  /// After 0.1 s it hides the mouth object and ends the attack face.
  /// </summary>
  IEnumerator ChrupSound() {
    yield return new WaitForSeconds(0.1f);

    OwcaWMordzie.SetActive(false);
    wAtaku = false;
  }


  void OnTriggerEnter2D(Collider2D other) {
    // Layer 25: it hides the touched object, shows it in the mouth, spawns particles and counts
    // it. Any tag other than "N" also slows the body.
    if (other.gameObject.layer == 25) {
      wAtaku = true;

      other.gameObject.SetActive(false);
      OwcaWMordzie.SetActive(true);
      AudioManager.instance.Audio1FromString("BloodP", Random.Range(0.89f, 1.22f), 2);

      Master.instance.PartDymKol = Color.white;

      Master.instance.PartSize = 10;
      Master.instance.PartSpeed = 900;
      PoolManager.Pools["P"].Spawn(PartOwca, other.transform.position, Quaternion.identity);

      Master.instance.ileOwiec++;
      StartCoroutine(ChrupSound());

      // At x speed 700 the slowdown is 25%, giving 525. Below 600 it is 20%.
      if (other.gameObject.tag != "N") {
        if (Rig.velocity.x < 600) {
          Rig.velocity = new Vector2(Rig.velocity.x * 0.8f, Rig.velocity.y * 0.8f);
        }
        else {
          Rig.velocity = new Vector2(Rig.velocity.x * 0.75f, Rig.velocity.y * 0.75f);
        }
      }
    }

    // Layer 29 slows the body by 20% only when moving right faster than 100.
    if (other.gameObject.layer == 29) {
      if (Rig.velocity.x > 100) {
        Rig.velocity = new Vector2(Rig.velocity.x * 0.8f, Rig.velocity.y * 0.8f);
      }
    }

    // Layer 31 objects must carry a Ptak component; they are killed and the mouth reset runs.
    if (other.gameObject.layer == 31) {
      StartCoroutine(ChrupSound());
      other.gameObject.GetComponent<Ptak>().Zabij();
    }
  }

  public void AtakF(Car_ Obiekt) {
    StartCoroutine(AtakE(Obiekt));
  }

  /// <summary>
  /// True for the 0.5 s of an attack. It blocks the impact and jump cross-fades and keeps
  /// ResetujWykrywacz from toggling the detector.
  /// </summary>
  public bool Atak = false;
  public GameObject OwcaWMordzie;
  public Transform PartOwca;
  /// <summary>
  /// Adds burnt-debris and black smoke effects to every segment in the death sequence.
  /// </summary>
  public bool Spalony = false;

  /// <summary>
  /// Selects the ground effects in the underGround setter: 0 leaves marks on hard entries and long
  /// stays, and 2 sets off a blast.
  /// </summary>
  public int RodzajSmoka = 0;
  /// <summary>
  /// Makes new segments pop in with a staggered scale tween when the chain is built.
  /// </summary>
  public bool JestemPoerUp = false;

  /// <summary>
  /// Attack: it plays the animation and a clip different from the last one. After 0.15 s it hits
  /// the target if it is still active, and after 0.35 s more it clears Atak.
  /// </summary>
  IEnumerator AtakE(Car_ Obiekt) {
    Atak = true;
    Anim.Play("Atak", 0, 0);

    int Klip = 0;
    do {
      Klip = Random.Range(0, AudioKontener.instance.PrincesArack.Length);
    }
    while (Klip == LastSoundId);
    LastSoundId = Klip;
    AudioManager.instance.Audio1FromString(AudioKontener.instance.PrincesArack[Klip], 1, 0.5f);

    yield return new WaitForSeconds(0.15f);
    AudioManager.instance.Audio1FromString("U4", Random.Range(0.89f, 1.22f), 1);
    if (Obiekt != null && Obiekt.gameObject.activeSelf && Rig != null) {
      // Damage is applied at the fourth segment's position, so the chain needs at least four
      // segments. The hit also knocks this body back and up by (-50, 100).
      Obiekt.Dostal(WagonLista[3].transform.position, MocMiecza);
      Rig.AddForce(new Vector2(-50, 100), ForceMode2D.Impulse);
      AudioManager.instance.Audio3FromString("MonstArgh", Random.Range(0.89f, 1.22f), 1);
    }

    yield return new WaitForSeconds(0.35f);
    Atak = false;
  }

  public GameObject WykyrwaczMiecz;

  /// <summary>
  /// Every 0.5 s it turns the sword detector off for 0.01 s and back on, doing nothing while an
  /// attack runs.
  /// </summary>
  IEnumerator ResetujWykrywacz() {
    while (true) {

      yield return new WaitForSeconds(0.5f);
      if (!Atak) {
        WykyrwaczMiecz.gameObject.SetActive(false);
      }
      yield return new WaitForSeconds(0.01f);

      if (!Atak) {
        WykyrwaczMiecz.gameObject.SetActive(true);
      }
    }
  }
}
