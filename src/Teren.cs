/*
 * Lays out one level segment, chains it to the previous one and fills it with enemies, animals and
 * bosses. On Start a segment registers with Master, moves itself to Master.PozKoniec unless it is
 * the first, then publishes its own Koniec, Srodek and KoniecPlanu0 so the next segment attaches
 * behind it. The Plan0 background piece is moved under Master.Plany[0] in the same chained way.
 * Start then runs the Spamowanie coroutine, which spawns from the "P" pool at each assigned
 * spawner transform, using Master.TempLewelExp, Master.Dystans and the sizes of Master's enemy and
 * wagon lists as gates and caps. The first segment also creates the PrincesAnim prefab and sets
 * the static instance, and the public methods play its run-off animation, show the Rozw object
 * with effects, and swing the camera to Okno and back.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class Teren : MonoBehaviour
{
    /// <summary>
    /// End and middle points of this segment; their positions become Master.PozKoniec and
    /// Master.PozSrodek, and the next non-first segment is moved onto that PozKoniec.
    /// </summary>
    public Transform Koniec;
    public Transform Srodek;
    /// <summary>
    /// Marks the starting segment: it is not repositioned, gets 1 to 3 spawn passes instead of a
    /// distance-based count, and creates the PrincesAnim prefab.
    /// </summary>
    public bool Pierwszy;
    public GameObject Terenyyy;
    public Transform Plan0;
    public Transform KoniecPlanu0;
    /// <summary>
    /// Spawner anchor points; each one left null skips its block in Spamowanie, so a segment only
    /// produces the types whose anchors are assigned.
    /// </summary>
    public Transform SpamerRycerz;
    public Transform SpamerSpartan;
    public Transform CarSpamer;
    public Transform LucznikSpamer;
    public Transform TarczownikSpamer;
    public Transform OwcaSpamer;
    public Transform WozSpamer;
    public Transform WozLucz;
    public Transform KonRyc1Spam;
    public Transform SlonSpam;
    public Transform SpamerPirat1;
    public Transform SpamerPirat2;
    public Transform SpamerPirat3;
    public Transform StatekPiracki;
    public Transform SpamerRobak;
    public Transform CarBoss;
    public int IloscRyc;
    public Transform PtakiSpamer;
    public GameObject WykrNL;
    public GameObject WykrBaza;
    public Transform Okno;
    /// <summary>
    /// Per-segment boss flag; together with Master.BossFight it hides Logo, and with CarBoss
    /// assigned it makes Spamowanie spawn the JakiBoss list.
    /// </summary>
    public bool BossFight;
    public Transform PriincesKont;
    public Transform EndBieg;
    public Animator Anim;
    public GameObject Rozw;
    public Transform Logo;
    public RunKonThief WozThief;
    public bool Intro;
    /// <summary>
    /// Assigned only in StworzKsiezniczke, so non-first segments never set it; Awake leaves it
    /// untouched.
    /// </summary>
    public static Teren instance;
    private void Awake() { }
    /// <summary>
    /// Optional object that Start switches off and back on across one frame.
    /// </summary>
    public GameObject Kolider;

    IEnumerator Start()
    {
        // Non-first segment: it is placed at the previous segment's end, so PozKoniec must be read
        // before it is overwritten below with this segment's own end point, or the segment would
        // be positioned from its own marker.
        if (Pierwszy == false)
        {
            Master.instance.Tereny.Add(this.gameObject);
            // When the registered scene count equals IloscTerenow, Master's removal routine runs;
            // the first segment calls UsunTeren here instead of UsunTerenyOpozz.
            if (Master.instance.TerenyNazwaSceny.Count == Master.instance.IloscTerenow)
            {
                Master.instance.UsunTerenyOpozz();
            }

            this.transform.position = Master.instance.PozKoniec;
            // idLewel drops by one for every segment that starts, first or not.
            Master.instance.idLewel--;
            Master.instance.PozKoniec = Koniec.position;
            Master.instance.PozSrodek = Srodek.position;
        }

        

        if (Pierwszy == true)
        {
            StworzKsiezniczke();

            Master.instance.Tereny.Add(this.gameObject);
            if (Master.instance.TerenyNazwaSceny.Count == Master.instance.IloscTerenow)
            {
                Master.instance.UsunTeren();
            }

            Master.instance.idLewel--;
            Master.instance.PozKoniec = Koniec.position;
            Master.instance.PozSrodek = Srodek.position;


            // First segment: the background piece keeps a fixed local offset of (62, -87, 50)
            // under Master.Plany[0].
            Plan0.transform.parent = Master.instance.Plany[0];
            Plan0.transform.localPosition = new Vector3(62, -87.0f, 50);
        }
        else
        {
            // Later segments line the background piece up in x with the previous piece's end
            // marker, keep its own y and set z to 50; this reads Master.KoniecPlanu0 before it is
            // replaced with this segment's marker further down.
            Plan0.transform.parent = Master.instance.Plany[0];
            Plan0.transform.position = new Vector3(Master.instance.KoniecPlanu0.position.x, Plan0.position.y, 50);
        }

        Master.instance.Plany0.Add(Plan0);

        // StartCoroutine runs Spamowanie up to its first yield right here, so the first Rycerz can
        // be spawned before Start continues; the rest runs over later frames.
        StartCoroutine(Spamowanie());

        Master.instance.KoniecPlanu0 = KoniecPlanu0;

        if (Master.instance.BossFight == true && BossFight == true)
        {
            Logo.gameObject.SetActive(false);
        }

        // The object is off for one frame and enabled again only after the segment has been moved
        // into place above.
        if (Kolider != null)
        {
            Kolider.SetActive(false);
            yield return null;
            Kolider.SetActive(true);
        }
    }

    /// <summary>
    /// Spawns the PrincesAnim prefab under PriincesKont at zero local offset and caches its
    /// Animator in Anim, which PlayAnimKsiezE later drives; only the first segment runs this.
    /// </summary>
    void StworzKsiezniczke()
    {
        instance = this;
        Transform Ksiezniczka = Instantiate(Resources.Load("Prefab/PrincesAnim", typeof(Transform)), PriincesKont.position, Quaternion.identity) as Transform;
        Ksiezniczka.parent = PriincesKont;
        Ksiezniczka.localPosition = Vector3.zero;
        Anim = Ksiezniczka.gameObject.GetComponent<Animator>();
        Anim.Play("Stoi", 0);
    }

    /// <summary>
    /// Needs Anim to be set, which StworzKsiezniczke or the Inspector does.
    /// </summary>
    public void PlayAnimKsiez()
    {
        StartCoroutine(PlayAnimKsiezE());
    }

    /// <summary>
    /// Shows Rozw and spawns an explosion and wood particles from the "P" pool at its position,
    /// with a sound; Master's particle colour and size fields are written just before the spawns
    /// they precede.
    /// </summary>
    public void RozwalOkno()
    {
        Rozw.gameObject.SetActive(true);
        Master.instance.PartDymKol = Color.white;
        PathologicalGames.PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartiklePExplo, Rozw.transform.position, Quaternion.identity);

        AudioManager.instance.Audio3FromString("Exp", Random.Range(0.89f, 1.22f), 1);

        Master.instance.PartKol = Master.instance.Brazowy;
        Master.instance.PartSize = 15.0f;
        PathologicalGames.PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDrewno_, Rozw.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Plays StartBieg, turns the object 180 degrees about y after 0.4 s, cross-fades to Bieg 0.1 s
    /// later, then moves it until it is within 5 units of EndBieg and deactivates it.
    /// </summary>
    IEnumerator PlayAnimKsiezE()
    {
        Anim.Play("StartBieg", 0);
        yield return new WaitForSeconds(0.4f);
        Anim.transform.localEulerAngles = new Vector3(0, 180, 0);
        yield return new WaitForSeconds(0.1f);
        Anim.CrossFade("Bieg", 0.1f);
        AudioManager.instance.Audio3FromString("walk___", Random.Range(0.89f, 1.22f), 1);
        yield return new WaitForSeconds(0.1f);

        // Starting at 1000 makes the loop body run at least once; distance is measured before each
        // step, so the object can end up one frame's movement past the 5-unit mark, about 1.33
        // units at 60 frames per second.
        float Odl = 1000;
        while (Odl > 5)
        {
            Odl = Vector3.Distance(Anim.transform.position, EndBieg.position);
            // Translate works in local space by default, so after the 180-degree turn the 80 units
            // per second go along the flipped x axis.
            Anim.transform.Translate(new Vector3(1, 0, 0) * 80 * Time.deltaTime);
            yield return null;
        }
        Anim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resources paths of the bosses JakiBoss picks; Spamowanie loads each entry and spawns it, so
    /// a name listed twice spawns twice.
    /// </summary>
    public List<string> JakieBossy;

    /// <summary>
    /// Rebuilds JakieBossy from Master.Bossy and Master.MiniBossy according to Master.TempLewelExp,
    /// clearing it first so earlier calls leave nothing behind.
    /// </summary>
    public void JakiBoss()
    {
        JakieBossy.Clear();

        // Levels 1 to 12 use fixed lists; for example level 7 yields Bossy[1], Bossy[2] and
        // MiniBossy[0] twice, four spawns in all.
        int LewelBoss = Master.instance.TempLewelExp;

        if (LewelBoss == 1)
        {
            JakieBossy.Add(Master.instance.MiniBossy[0]);
        }
        else
        if (LewelBoss == 2)
        {
            JakieBossy.Add(Master.instance.MiniBossy[0]);
            JakieBossy.Add(Master.instance.MiniBossy[0]);
        }
        else
        if (LewelBoss == 3)
        {
            JakieBossy.Add(Master.instance.Bossy[2]);
            JakieBossy.Add(Master.instance.MiniBossy[0]);
        }
        else
        if (LewelBoss == 4)
        {
            JakieBossy.Add(Master.instance.MiniBossy[0]);
            JakieBossy.Add(Master.instance.Bossy[2]);
        }
        else
        if (LewelBoss == 5)
        {
            JakieBossy.Add(Master.instance.MiniBossy[0]);
            JakieBossy.Add(Master.instance.MiniBossy[0]);
            JakieBossy.Add(Master.instance.Bossy[2]);
        }
        else
        if (LewelBoss == 6)
        {
            JakieBossy.Add(Master.instance.Bossy[1]);
            JakieBossy.Add(Master.instance.MiniBossy[0]);
        }
        else
        if (LewelBoss == 7)
        {
            JakieBossy.Add(Master.instance.Bossy[1]);
            JakieBossy.Add(Master.instance.Bossy[2]);
            JakieBossy.Add(Master.instance.MiniBossy[0]);
            JakieBossy.Add(Master.instance.MiniBossy[0]);
        }
        else
        if (LewelBoss == 8)
        {
            JakieBossy.Add(Master.instance.Bossy[0]);
            JakieBossy.Add(Master.instance.Bossy[1]);
            JakieBossy.Add(Master.instance.MiniBossy[0]);
            JakieBossy.Add(Master.instance.MiniBossy[0]);
        }
        else
        if (LewelBoss == 9)
        {
            JakieBossy.Add(Master.instance.Bossy[1]);
            JakieBossy.Add(Master.instance.Bossy[0]);
            JakieBossy.Add(Master.instance.Bossy[2]);
            JakieBossy.Add(Master.instance.MiniBossy[0]);
            JakieBossy.Add(Master.instance.MiniBossy[0]);
        }
        else
        if (LewelBoss == 10)
        {
            JakieBossy.Add(Master.instance.Bossy[3]);
        }
        else
        if (LewelBoss == 11)
        {
            JakieBossy.Add(Master.instance.Bossy[3]);
            JakieBossy.Add(Master.instance.Bossy[2]);
        }
        else
        if (LewelBoss == 12)
        {
            JakieBossy.Add(Master.instance.Bossy[3]);
            JakieBossy.Add(Master.instance.Bossy[1]);
        }
        else
        if (LewelBoss > 12)
        {
            // Above level 12 the list depends on KtorySwiat's result for the level; results other
            // than 0 to 3, like levels below 1, leave the list empty so no boss spawns.
            if (Master.instance.KtorySwiat(Master.instance.TempLewelExp) == 0)
            {
                JakieBossy.Add(Master.instance.Bossy[1]);
                JakieBossy.Add(Master.instance.Bossy[0]);
                JakieBossy.Add(Master.instance.MiniBossy[0]);
                JakieBossy.Add(Master.instance.MiniBossy[0]);
            }

            if (Master.instance.KtorySwiat(Master.instance.TempLewelExp) == 1)
            {
                JakieBossy.Add(Master.instance.Bossy[0]);
                JakieBossy.Add(Master.instance.Bossy[1]);
                JakieBossy.Add(Master.instance.MiniBossy[0]);
                JakieBossy.Add(Master.instance.MiniBossy[0]);
            }

            if (Master.instance.KtorySwiat(Master.instance.TempLewelExp) == 2)
            {
                JakieBossy.Add(Master.instance.Bossy[2]);
                JakieBossy.Add(Master.instance.Bossy[1]);
                JakieBossy.Add(Master.instance.MiniBossy[0]);
                JakieBossy.Add(Master.instance.MiniBossy[0]);
            }

            if (Master.instance.KtorySwiat(Master.instance.TempLewelExp) == 3)
            {
                JakieBossy.Add(Master.instance.Bossy[3]);
                JakieBossy.Add(Master.instance.Bossy[1]);
            }
        }
    }

    /// <summary>
    /// Spawns this segment's content in a fixed order: repeated waves of foot enemies, then mounted
    /// units, wagons, the Robak_Kont, the ship, Car_1, sheep, bosses and a bird, yielding between
    /// spawns so the work spreads over frames.
    /// </summary>
    IEnumerator Spamowanie()
    {
        // The loop below runs while x is less than this count, so a fractional value rounds up,
        // e.g. 2.5 gives passes for x = 0, 1 and 2.
        float JakDaleko = Master.instance.Dystans / 100;

        float JakDalekoTemp = 0;

        if (Pierwszy == false) JakDalekoTemp = JakDaleko;
        else
        {
            // Random.Range with int arguments excludes the maximum, so the first segment gets 1, 2
            // or 3 passes.
            JakDalekoTemp = Random.Range(1, 4);
        }
        
        for (int x = 0; x < JakDalekoTemp; x++)
        {
            // The cap of 8 is checked once per pass, so the spawn blocks inside can push Wrogowie
            // above 8, e.g. from 7 by a Rycerz, a Lucznik, a Tarczownik and four RycerzSpartan.
            if (Master.instance.Wrogowie.Count < 8 && Master.instance.BossFight == false)
            {
                if (SpamerRycerz != null)
                {
                    // Rycerz spawns from level 2, or earlier once Dystans passes 70, within about
                    // 80 units either side of the anchor in x.
                    if (Master.instance.TempLewelExp > 1 || Master.instance.Dystans > 70)
                    {
                        Transform RycerzTemp = Resources.Load("Prefab/Rycerz", typeof(Transform)) as Transform;
                        Vector3 StartPoz = SpamerRycerz.position;
                        Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(RycerzTemp, new Vector3(StartPoz.x + Random.Range(-80.34f, 80.45f), StartPoz.y, StartPoz.z), Quaternion.identity);
                        Master.instance.Wrogowie.Add(NewWrog);
                        Master.instance.VelLabel.text = Master.instance.Wrogowie.Count.ToString();
                    }

                    // Intro segments add three more Rycerz, 0.1 s apart, while fewer than two
                    // enemies are tracked; the check runs after the spawn above, so that spawn
                    // counts toward it.
                    if (Intro == true && Master.instance.Wrogowie.Count < 2)
                    {
                        Transform RycerzTemp = Resources.Load("Prefab/Rycerz", typeof(Transform)) as Transform;
                        Vector3 StartPoz = SpamerRycerz.position;
                        for (int z = 0; z < 3; z++)
                        {
                            yield return new WaitForSeconds(0.1f);
                            Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(RycerzTemp, new Vector3(StartPoz.x + Random.Range(-110.34f, 120.45f), StartPoz.y, StartPoz.z), Quaternion.identity);
                            Master.instance.Wrogowie.Add(NewWrog);
                            Master.instance.VelLabel.text = Master.instance.Wrogowie.Count.ToString();
                        }

                        
                    }

                    // These short waits put each spawn on a later frame instead of doing them all
                    // at once.
                    yield return new WaitForSeconds(0.1f);
                }

                // Lucznik, RycerzSpartan and the three pirates need level 3 or more, Tarczownik
                // level 2 or more.
                if (LucznikSpamer != null && Master.instance.TempLewelExp >= 3)
                {
                    Transform LucznikTemp = Resources.Load("Prefab/Lucznik", typeof(Transform)) as Transform;
                    yield return new WaitForSeconds(0.1f);
                    Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(LucznikTemp, new Vector3(LucznikSpamer.position.x + Random.Range(-80.34f, 80.45f), LucznikSpamer.position.y, LucznikSpamer.position.z), LucznikSpamer.rotation);
                    Master.instance.Wrogowie.Add(NewWrog);
                }

                if (TarczownikSpamer != null && Master.instance.TempLewelExp >= 2)
                {
                    Transform TarczownikTemp = Resources.Load("Prefab/Tarczownik", typeof(Transform)) as Transform;
                    yield return new WaitForSeconds(0.1f);
                    Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(TarczownikTemp, new Vector3(TarczownikSpamer.position.x + Random.Range(-80.34f, 80.45f), TarczownikSpamer.position.y, TarczownikSpamer.position.z), TarczownikSpamer.rotation);
                    Master.instance.Wrogowie.Add(NewWrog);
                }

                if (SpamerSpartan != null && Master.instance.TempLewelExp >= 3)
                {
                    // Four RycerzSpartan are spawned, each after its own 0.1 s wait and with its
                    // own random x offset.
                    Transform SpartanTemp = Resources.Load("Prefab/RycerzSpartan", typeof(Transform)) as Transform;

                    yield return new WaitForSeconds(0.1f);
                    Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(SpartanTemp, new Vector3(SpamerSpartan.position.x + Random.Range(-80.34f, 80.45f), SpamerSpartan.position.y, SpamerSpartan.position.z), SpamerSpartan.rotation);
                    Master.instance.Wrogowie.Add(NewWrog);

                    

                    yield return new WaitForSeconds(0.1f);
                    NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(SpartanTemp, new Vector3(SpamerSpartan.position.x + Random.Range(-80.34f, 80.45f), SpamerSpartan.position.y, SpamerSpartan.position.z), SpamerSpartan.rotation);
                    Master.instance.Wrogowie.Add(NewWrog);

                    yield return new WaitForSeconds(0.1f);
                    NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(SpartanTemp, new Vector3(SpamerSpartan.position.x + Random.Range(-80.34f, 80.45f), SpamerSpartan.position.y, SpamerSpartan.position.z), SpamerSpartan.rotation);
                    Master.instance.Wrogowie.Add(NewWrog);

                    yield return new WaitForSeconds(0.1f);
                    NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(SpartanTemp, new Vector3(SpamerSpartan.position.x + Random.Range(-80.34f, 80.45f), SpamerSpartan.position.y, SpamerSpartan.position.z), SpamerSpartan.rotation);
                    Master.instance.Wrogowie.Add(NewWrog);
                }

                if (SpamerPirat1 != null && Master.instance.TempLewelExp >= 3)
                {
                    Transform PiratTemp = Resources.Load("Prefab/Pirat1", typeof(Transform)) as Transform;
                    yield return new WaitForSeconds(0.1f);
                    Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(PiratTemp, new Vector3(SpamerPirat1.position.x + Random.Range(-80.34f, 80.45f), SpamerPirat1.position.y, SpamerPirat1.position.z), SpamerPirat1.rotation);
                    Master.instance.Wrogowie.Add(NewWrog);
                }

                if (SpamerPirat2 != null && Master.instance.TempLewelExp >= 3)
                {
                    Transform PiratTemp = Resources.Load("Prefab/Pirat2", typeof(Transform)) as Transform;
                    yield return new WaitForSeconds(0.1f);
                    Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(PiratTemp, new Vector3(SpamerPirat2.position.x + Random.Range(-80.34f, 80.45f), SpamerPirat2.position.y, SpamerPirat2.position.z), SpamerPirat2.rotation);
                    Master.instance.Wrogowie.Add(NewWrog);
                }

                if (SpamerPirat3 != null && Master.instance.TempLewelExp >= 3)
                {
                    Transform PiratTemp = Resources.Load("Prefab/Pirat3", typeof(Transform)) as Transform;
                    yield return new WaitForSeconds(0.1f);
                    Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(PiratTemp, new Vector3(SpamerPirat3.position.x + Random.Range(-80.34f, 80.45f), SpamerPirat3.position.y, SpamerPirat3.position.z), SpamerPirat3.rotation);
                    Master.instance.Wrogowie.Add(NewWrog);
                }
            }
        }

        // KonRyc1 and KonSlon share the WrogNaKoniu list with Robak_Kont: the mounted pair need
        // fewer than 3 tracked and level above 5, and are placed at z -10.
        if (KonRyc1Spam != null && Master.instance.WrogNaKoniu.Count < 3 && Master.instance.TempLewelExp > 5)
        {
            Transform KonRycTemp1 = Resources.Load("Prefab/KonRyc1", typeof(Transform)) as Transform;
            Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(KonRycTemp1, new Vector3(KonRyc1Spam.position.x, KonRyc1Spam.position.y, -10f), KonRyc1Spam.rotation);
            Master.instance.WrogNaKoniu.Add(NewWrog);
        }
        yield return null;
        if (SlonSpam != null && Master.instance.WrogNaKoniu.Count < 3 && Master.instance.TempLewelExp > 5)
        {
            Transform SlonTemp1 = Resources.Load("Prefab/KonSlon", typeof(Transform)) as Transform;
            Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(SlonTemp1, new Vector3(SlonSpam.position.x, SlonSpam.position.y, -10f), SlonSpam.rotation);
            Master.instance.WrogNaKoniu.Add(NewWrog);
        }

        // At most one plain wagon: it spawns only when Wozy is empty, choosing WozNuke when
        // ExtRandom<bool>.SplitChance() returns true and Woz otherwise.
        if (WozSpamer != null && Master.instance.Wozy.Count < 1)
        {
            Transform WozTemp1 = null;

            if (ExtRandom<bool>.SplitChance() == true)
            {
                WozTemp1 = Resources.Load("Prefab/WozNuke", typeof(Transform)) as Transform;
            }
            else
            {
                WozTemp1 = Resources.Load("Prefab/Woz", typeof(Transform)) as Transform;
            }



            
            Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(WozTemp1, new Vector3(WozSpamer.position.x, WozSpamer.position.y, -10f), WozSpamer.rotation);
            Master.instance.Wozy.Add(NewWrog);
        }

        yield return null;

        // WozLucz and KontStatekPiracki share the Wozy cap of fewer than two with the plain wagon,
        // need level above 5, and are placed at z 0.
        if (WozLucz != null && Master.instance.Wozy.Count < 2 && Master.instance.TempLewelExp > 5)
        {
            Transform WozTemp1 = Resources.Load("Prefab/WozLucz", typeof(Transform)) as Transform;
            Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(WozTemp1, new Vector3(WozLucz.position.x, WozLucz.position.y, 0f), WozLucz.rotation);
            Master.instance.Wozy.Add(NewWrog);
        }

        yield return null;

        // Robak_Kont has no level check and only needs fewer than two entries in WrogNaKoniu.
        if (SpamerRobak != null && Master.instance.WrogNaKoniu.Count < 2)
        {
            print("Spamowanie Robaka");
            Transform SpamerRobakTemp1 = Resources.Load("Prefab/Robak_Kont", typeof(Transform)) as Transform;
            Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(SpamerRobakTemp1, SpamerRobak.position, Quaternion.identity);
            Master.instance.WrogNaKoniu.Add(NewWrog);
        }

        yield return null;

        if (StatekPiracki != null && Master.instance.Wozy.Count < 2 && Master.instance.TempLewelExp > 5)
        {
            Transform StatekPirackiTemp1 = Resources.Load("Prefab/KontStatekPiracki", typeof(Transform)) as Transform;
            Transform NewWrog = PathologicalGames.PoolManager.Pools["P"].Spawn(StatekPirackiTemp1, new Vector3(StatekPiracki.position.x, StatekPiracki.position.y, 0f), StatekPiracki.rotation);
            Master.instance.Wozy.Add(NewWrog);
        }

        // Car_1 and Owca spawns are not added to any Master list, so no cap limits them.
        if (CarSpamer != null)
        {
            Transform CarTemp1 = Resources.Load("Prefab/Car_1", typeof(Transform)) as Transform;
            PathologicalGames.PoolManager.Pools["P"].Spawn(CarTemp1, CarSpamer.position, CarSpamer.rotation);
        }

        yield return null;
        yield return null;

        if (OwcaSpamer != null)
        {
            Transform OwcaTemp1 = Resources.Load("Prefab/Owca", typeof(Transform)) as Transform;
            // Int overload again: 1 to 4 sheep.
            int OwcaIlo = Random.Range(1, 5);
            for (int x = 0; x < OwcaIlo; x++)
            {
                PathologicalGames.PoolManager.Pools["P"].Spawn(OwcaTemp1, new Vector3(OwcaSpamer.position.x + Random.Range(-80.34f, 80.45f), OwcaSpamer.position.y, OwcaSpamer.position.z), OwcaSpamer.rotation);
            }
        }

        // Bosses depend on this segment's BossFight, not on Master.BossFight, which instead blocks
        // the regular waves above.
        if (CarBoss != null && BossFight == true)
        {
            JakiBoss();

            
            Transform[] BossyTemp = new Transform[JakieBossy.Count];
            for (int x = 0; x < BossyTemp.Length; x++)
            {
                BossyTemp[x] = Resources.Load(JakieBossy[x], typeof(Transform)) as Transform;
                // One frame is yielded after each load; a name that does not resolve to a
                // Transform in Resources is logged and skipped.
                yield return null;
                if (BossyTemp[x] != null)
                {
                    // Random.Range(-90, 90) uses the int overload, so the x offset is a whole
                    // number from -90 to 89.
                    PathologicalGames.PoolManager.Pools["P"].Spawn(BossyTemp[x], new Vector3(CarBoss.position.x + Random.Range(-90, 90), CarBoss.position.y, CarBoss.position.z), CarBoss.rotation);
                }
                else
                {
                    print("BRAK TAKIEGO BOSSA --" + JakieBossy[x]);
                }
            }
        }

        // From level 4, one Ptak is spawned after 0.2 s, within about 40 units either side in x.
        if (PtakiSpamer != null && Master.instance.TempLewelExp > 3)
        {
            Transform PtakTemp1 = Resources.Load("Prefab/Ptak", typeof(Transform)) as Transform;
            for (int x = 0; x < 1; x++)
            {
                yield return new WaitForSeconds(0.2f);
                PathologicalGames.PoolManager.Pools["P"].Spawn(PtakTemp1, new Vector3(PtakiSpamer.position.x + Random.Range(-40.34f, 40.45f), PtakiSpamer.position.y, PtakiSpamer.position.z), PtakiSpamer.rotation);
            }
        }
    }

    /// <summary>
    /// Starts OkazWieze, which takes over Camera_T for 1.6 seconds.
    /// </summary>
    public void GdyNowaBaza()
    {
        StartCoroutine(OkazWieze());
    }
    IEnumerator OkazWieze()
    {
        // Points Camera_T at Okno with zoom 40 and 0.4 damping, waits 1.6 s, then targets
        // Master.Player again with zoom 0, offset speed 0.8 and the camera's SetdampTime.
        Camera_T.instance.wycentrujKAm = true;
        Camera_T.instance.target = Okno.transform;
        Camera_T.instance.ZoomInG = 40;
        Camera_T.instance.dampTime = 0.4f;
        Camera_T.instance.SpeedXOffset = 0.01f;
        Camera_T.instance.AddY = 0;
        Camera_T.instance.AddY = 0.5f;
        Camera_T.instance.wycentruj = true;
        yield return new WaitForSeconds(1.6f);
        Camera_T.instance.wycentruj = false;
        Camera_T.instance.wycentrujKAm = false;
        Camera_T.instance.target = Master.instance.Player.transform;
        Camera_T.instance.ZoomInG = 0;
        Camera_T.instance.SpeedXOffset = 0.8f;
        Camera_T.instance.dampTime = Camera_T.instance.SetdampTime;
    }
}
