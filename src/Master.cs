/*
 * Runs one play session as a scene-wide singleton. It drives the time scale for pause and slow
 * motion, counts kill and destruction combos, tracks distance, picks and additively loads terrain
 * scenes from per-world name tables, switches to boss fights and next levels, spawns power-ups and
 * handles the death and revive flow. Awake fills the name tables and draws a first easy set.
 * StartSinlePlay resets the counters, sets GameOn and starts the player-binding and tick
 * coroutines. After that, Update measures distance and asks WczytajTeren for the next scene, until
 * the level distance turns on BossFight and EndBossFight advances TempLewelExp. The static
 * StartGry event is raised with true when a run starts and with false when it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Awake stores this object in the static instance. Methods here reach Kulka, Camera_T,
/// PlayerManager, DataCR, AudioManager and ObiektyManager through their own instance fields, so
/// those objects must exist before these methods run.
/// </summary>
public class Master : MonoBehaviour 
{

    /// <summary>
    /// Awake forces this to true. KoniecOdliczanie offers revive buttons only when it is true, and
    /// otherwise just waits 2.5 seconds before ending the run.
    /// </summary>
    public bool Androidd = false;

    public bool Windows = false;

    public GameObject WindowsObj;

    public bool CenyWyzszye = false;

    public GameObject IosMenagerObj;
    public GameObject AndroidObj;

    public Achiv AchivSkr;

    public bool Movie = false;

    /// <summary>
    /// When true, WczytajTeren steps through LewelStringi in order instead of using the tutorial
    /// and random sets.
    /// </summary>
    public bool Testowanie;

    /// <summary>
    /// Read only in Testowanie mode, at index Wylosowane.
    /// </summary>
    public string[] LewelStringi;


    public Transform CelKam;

    public bool Blood;

    public IntManager intManagerSkr;

    public GameObject DoSakowania;

    public AudioListener CamAudioListener;

    public TabliceInfo TabliceSkr;

    public Okna OknoSkr;

    /// <summary>
    /// Assigned in Awake. Coroutines here reach it through instance, which is the same object as
    /// this.
    /// </summary>
    public static Master instance;

    public Transform Player;

    public Kulka PlayerSkr;

    [Header("Tereny")]
    public Vector3 PozKoniec;
    /// <summary>
    /// Update loads the next terrain once the player is within 700 units of this x while idLewel is
    /// 0.
    /// </summary>
    public Vector3 PozSrodek;
    /// <summary>
    /// Update sets this to 1 when it loads a terrain, and in this class only ResetowanieGry puts it
    /// back to 0.
    /// </summary>
    public int idLewel;
    /// <summary>
    /// Tereny, TerenyNazwaSceny and Plany0 are read by index in parallel: UsunTeren removes entry 0
    /// from all three, so the same index must describe the same terrain in each list.
    /// </summary>
    public List<GameObject> Tereny;
    /// <summary>
    /// WczytajTeren appends each loaded scene name here, and UsunTeren unloads from the front.
    /// </summary>
    public List<string> TerenyNazwaSceny;
    public List<Transform> Plany0;
    public int PodajMonety;
    public int RodzajZebr;
    public int Ilosc;

    public Transform PartikleSnow;

	public Transform[] Platki;

	public Transform[] Plamki;

	public Transform KoniecPlanu0;

    //Statystyki
    public float PozStartX;
    public float Dystans;
    public UILabel DystLabel;

    //Kamera 
    public Camera Kamera2d;
    public Camera KameraGui;

    //Ankorki
    public Transform AnchorTopLeft;
    public Transform AnchorTopRight;
    public Transform AnchorTopCenter;
   

    public Transform AnchorCenter;
    public Transform AnchorRight;
    public Transform AnchorLeft;

    //Kamera2dSkr
    public GameObject PlayerObj;
    public GameObject Spamer;
    public GameObject SinglePlayer;

    /// <summary>
    /// Co3Sekundy sets this to Dystans / 8 by integer division while it is below 500.
    /// </summary>
    public float Przyspieszenie = 0;

    //Pool
    public GameObject PoolP;

    //Velocity
    public float OldVel;
    public float NewVel;
    public UILabel VelLabel;
    /// <summary>
    /// Velocity magnitude of the player's rigidbody, refreshed in FixedUpdate.
    /// </summary>
    public float Predkosc;

    //Lawa
    public Transform Lawa;

    //Niebo
    public Transform[] Plany;

    public List<Transform> Wrogowie;

    public List<Transform> Wozy;

    public List<Transform> WrogNaKoniu;

    public Niebo[] Nieba;

    //Prelitlena
    public UISprite PrelTlen;


	public int IloscLeweli = 13;

    /// <summary>
    /// Levels per world, used by KtorySwiat.
    /// </summary>
    [HideInInspector]
    private int IloscLeweliWSwiecie = 3;
    [HideInInspector]
    public int IloscTerenow = 4;

    //Slow Motion
    public bool WSlowMo = false;
    
	/// <summary>
	/// Backing field for SlowMo. Tweens write to SlowMo through its property name, not to this
	/// field.
	/// </summary>
	public float SlowMoT;

	/// <summary>
	/// The Go tweens in SlowMotion drive this property by name through floatProp. Each write also
	/// sets Time.timeScale and scales the physics step with it.
	/// </summary>
	public float SlowMo
    {
		get{ return SlowMoT;}
		set{

            // While paused, the stored value is pinned to 0.0001 unless exactly 1 arrives.
            // Time.timeScale below still takes the incoming value, so the two can differ while
            // paused.
            if (!Pauza)
            {
                SlowMoT = value;
            }
            else if (Pauza)
            {
                if(value == 1)
                {
                    SlowMoT = value;
                }
                else
                {
                    SlowMoT = 0.0001f;
                }
            }
			
			// An input of exactly 1 clears the flag. Any value below 1, including the pause value
			// 0.0001, sets it.
			if (value < 1)
            {
				WSlowMo = true;
			}
            else
            {
				WSlowMo = false;
			}
            Time.timeScale = value;

            // Keeps the number of physics steps per scaled second constant. At 1 the step is 0.02,
            // at 0.3 it is 0.006, and at the pause value 0.0001 it is 0.000002.
            Time.fixedDeltaTime = value*0.02F;
		}
	}

	/// <summary>
	/// The one slow-motion tween in flight. SlowMotion and the Pauza setter destroy and remove it
	/// before anything else touches the time scale.
	/// </summary>
	private GoTween _tweenSloMo;


	/// <summary>
	/// Sprites that take the shadow color. Update also resets their rotation to zero every frame.
	/// </summary>
	public List<tk2dSprite> CienObj;

	public Color CienKolorT;

	/// <summary>
	/// ZmieniamTlo tweens this property by name. Each step pushes the color to every sprite in
	/// CienObj.
	/// </summary>
	public Color CienKolor{

		get{return CienKolorT;}
		set{
			CienKolorT = value;

			// The alpha is fixed at 0.7 whatever alpha the tweened color carries.
			Color ColorTemp = new Color (CienKolorT.r, CienKolorT.g, CienKolorT.b,0.7f);

			foreach(tk2dSprite Cien in CienObj){
				Cien.color = ColorTemp;
			}
		}
	}



	//Zmiana tl

    private GoTween myTween;

	///Tutorial
	public GameObject PauzaWindow;
	/// <summary>
	/// Read by the Pauza setter. When set, the next pause opens the tutorial window instead of the
	/// pause window and clears this flag.
	/// </summary>
	public bool showTutorial = false;

    /// <summary>
    /// When true, pausing stops time but creates neither window.
    /// </summary>
    public bool PauzaBezOkna = false;
		
	//Pauza
    public bool PauzaT = false;
	/// <summary>
	/// Setting true kills any slow-motion tween, hides the pause button, may open a window and
	/// drops the time scale to 0.0001. Setting false destroys the window, brings the button back
	/// only on Podstrona 7, resumes audio and sets time back to 1. PauzaT is assigned first, so the
	/// SlowMo writes inside each branch already see the new state.
	/// </summary>
	public bool Pauza{
		get{ return PauzaT;}
		set{
			PauzaT = value;
            if (PauzaT)
            {
                // The running slow-motion tween is removed first, so it stops writing SlowMo and
                // its onComplete cannot chain KoniecSlomo while paused.
                if (_tweenSloMo != null)
                {
                    _tweenSloMo.destroy();
                    Go.removeTween(_tweenSloMo);
                    _tweenSloMo = null;
                }
                Camera_T.instance.Shake(0.1f, 0);
                intManagerSkr.ButtonPauza.gameObject.SetActive(false);
                

                GameObject PauzaWindowTemp;
                    
                // The tutorial window leaves audio playing. Only the plain pause window below sets
                // AudioListener.pause.
                if (showTutorial && !PauzaBezOkna)
                {
                    PauzaWindowTemp = Resources.Load("Prefab/TutWindow", typeof(GameObject)) as GameObject;
                    showTutorial = false;
                    PauzaWindow = Instantiate(PauzaWindowTemp);
                    PauzaWindow.transform.parent = AnchorCenter.transform;
                    PauzaWindow.transform.localScale = new Vector3(1, 1, 1);
                    PauzaWindow.transform.localPosition = new Vector3(0, 0, 0);
                }
                else if (!showTutorial && !PauzaBezOkna)
                {
                    AudioListener.pause = true;
                    PauzaWindowTemp = Resources.Load("Prefab/PauzaWindow", typeof(GameObject)) as GameObject;
                    PauzaWindow = Instantiate(PauzaWindowTemp);
                    PauzaWindow.transform.parent = AnchorCenter.transform;
                    PauzaWindow.transform.localScale = new Vector3(1, 1, 1);
                    PauzaWindow.transform.localPosition = new Vector3(0, 0, 0);
                }
				// Pauza is already true here, so the SlowMo setter stores 0.0001 and
				// Time.timeScale becomes 0.0001.
				SlowMo = 0.0001f;
                
				// The pause moment is used to free unused resources and force a garbage
				// collection.
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}

			if(!PauzaT){
				if(PauzaWindow != null){
					Destroy(PauzaWindow);
				}
				// Podstrona 7 is the value this class treats as the running game: Co3Sekundy,
				// KoniecZycia and KoniecOdliczanie check it, and WyjscieInterface sets 6.
				if(intManagerSkr.Podstrona == 7){
					intManagerSkr.ButtonPauza.gameObject.SetActive(true);
				}
				AudioListener.pause = false;
                // PauzaT is false by now, so the setter takes its unpaused branch and stores 1.
                SlowMo = 1;
			}
	
		}
	}

    /// <summary>
    /// Set in FixedUpdate from speed bands: 0.07 below 300, 0.04 between 300 and 500, 0.03 above
    /// 500.
    /// </summary>
    public float SpeeDPlayer = 0;
    /// <summary>
    /// Speed smoothed by SmoothDamp over 0.8 s. ResetowanieGry starts it at 300 and resets its
    /// velocity helper VelTemp_ to 0.
    /// </summary>
    private float SmothGamoSp;
    private float VelTemp_;

    public bool MamMagnez = false;

    public Color Brazowy;

	public float SizePlamka = 0; 

    public int KtoryLewel = 1;

	public int KrzykId;

    //Score
    public Vector3 ScorePoz;
    public int ScoreAmount;

    //PieniadzePoZabiciu
    public int KasaAmount;

    public int NagrPrzek;

    public Transform ScorePrefab;

    public float PiczCoin = 0.8f;

    public Color PartDymKol = Color.white;
    public float PartSize = 40f;
    public float PartSpeed = 500f;
    public Color PartKol = Color.white;

    /// <summary>
    /// Position of the latest destruction, stored by ZliczanieDestuction.
    /// </summary>
    public Vector3 PozSuperJump = new Vector3(0, 0, 0);

    private GoTween TweenKombKill;
    /// <summary>
    /// Kills counted toward the fire boost. Ending a combo does not reset it, so it keeps adding up
    /// across combos.
    /// </summary>
    public int IleMamDoOgnia = 0;
    public Transform ObjKomboKill;
    public UILabel IleMamDoOgniaLabel;
    public UILabel KomboLabel;
    /// <summary>
    /// Kill threshold for the fire boost. It starts at 100 and rises by 10 each time it is reached.
    /// ResetowanieGry leaves it unchanged, so it carries over between runs.
    /// </summary>
    private int IleDoOgnia = 100;
    public int ileKombo = 0;
    public bool JestKombo = false;
    public int ileKomboD = 0;
    public bool JestKomboD = false;
    public Transform BonusDestrNapis;
    public Transform BonusRevanNapis;
    public UILabel DestrNumberLebel;

    /// <summary>
    /// Countdowns in ticks of 0.1 s of scaled time. CzasK is set to 10, about a 1 s kill-combo
    /// window, and CzasD to 50, about a 5 s destruction window.
    /// </summary>
    public int Czas = 10;
    public int CzasK = 10;
    public int CzasD = 10;


    /// <summary>
    /// Update sets this once distance is within 50 steps of the level length. It switches
    /// WczytajTeren to the base-loop scenes, and EndBossFight clears it.
    /// </summary>
    public bool BossFight = false;

    /// <summary>
    /// Set by StartBossF and cleared by EndBossFight.
    /// </summary>
    public bool JestBossFight = false;

    /// <summary>
    /// Level of the current run. ResetowanieGry copies it from DataCR.instance.LevelExp, and
    /// EndBossFight increments it. It selects the world, the unlocked sets and the castle.
    /// </summary>
    public int TempLewelExp = 0;

    public List<int> ListZdobLewExp;

    /// <summary>
    /// Distance steps counted in the current level. EndBossFight resets it so Update counts again.
    /// </summary>
    public int TempPokonDyst = 0;

    /// <summary>
    /// While true, WczytajTeren loads nothing.
    /// </summary>
    public bool WczytajNowyZamek = false;

    public int IloscBosowNaScenie = 0;

    //Tereny

    //Lewele
    //---------- LATWE


    [Header("Lista Lewell Latwe")]
    public List<string> WylosowaneLatwe;
	//Świat pierwszy
    public string[] World0_Zamek;
    public string[] World1_Zamek;
    public string[] World2_Zamek;
    public string[] World3_Zamek;
	public List<string> ZamkiNazwy;
    /// <summary>
    /// NazwaLeweli_Trudne puts these base-loop arrays into World_BazaLoopLista at indices 0 to 3,
    /// matching the world numbers from KtorySwiat.
    /// </summary>
    public string[] World0_BazaLoop;
	public string[] World1_BazaLoop;
	public string[] World2_BazaLoop;
	public string[] World3_BazaLoop;
	public List < string[] > World_BazaLoopLista;

	/// <summary>
	/// Number of easy scenes drawn per set.
	/// </summary>
	private int IloscLatwych = 5;

    [Header("World_0_Latwe")]
    //0 Unlock Zestaw 1
    public int Unlock_World_0_Latwe_Zestaw = 0;
	string[] World_0_Latwe_Zestaw_0;
	string[] World_0_Latwe_Zestaw_1;
	string[] World_0_Latwe_Zestaw_2;
	/// <summary>
	/// Index in this list equals the set number compared against Unlock_World_0_Latwe_Zestaw.
	/// </summary>
	List<string[]> World_0_Latwe;

	//Lewele
	//---------- TRUDNE


    [Header("World_0_Trudne")]
    //0 Unlock Zestaw 1
    public int Unlock_World_0_Trunde_Zestaw = 0;

    string[] World_0_Trudne_Zestaw_0;
    string[] World_0_Trudne_Zestaw_1;
    string[] World_0_Trudne_Zestaw_2;

	List<string[]> World_0_Trudne;
	/// <summary>
	/// Number of hard scenes drawn per set.
	/// </summary>
	public int IloscTrudnych = 4;


    [Header("World_0_Spadki")]
    public string[] World_0_Spadki; //SwiatZeroSpadki

	//MegaBoss
    [Header("World_0_Boss")]
    //0 Unlock Zestaw 1
    public int Unlock_World_0_Boss_Zestaw = 0;
    public string[] World_0_Boss_Zestaw_0;
	public string[] World_0_Boss_Zestaw_1;
	public string[] World_0_Boss_Zestaw_2;	 







	//ŚWIAT DRUGI
    [Header("World_1_Latwe")]
    //0 Unlock Zestaw 1
    public int Unlock_World_1_Latwe_Zestaw = 0;
	string[] World_1_Latwe_Zestaw_0;
	string[] World_1_Latwe_Zestaw_1;
	string[] World_1_Latwe_Zestaw_2;
	
	List<string[]> World_1_Latwe;

    [Header("World_1_Trudne")]
    //0 Unlock Zestaw 1
    public int Unlock_World_1_Trunde_Zestaw = 0;

	string[] World_1_Trudne_Zestaw_0;
	string[] World_1_Trudne_Zestaw_1;
	string[] World_1_Trudne_Zestaw_2;
	List<string[]> World_1_Trudne;

    [Header("World_1_Spadki")]
    public string[] World_1_Spadki;

	//MegaBoss
    [Header("World_1_Boss")]
    //0 Unlock Zestaw 1
    public int Unlock_World_1_Boss_Zestaw = 0;
    public string[] World_1_Boss_Zestaw_0;
	public string[] World_1_Boss_Zestaw_1;
	public string[] World_1_Boss_Zestaw_2;	



	//ŚWIAT TRZECI
    [Header("World_2_Latwe")]
    //0 Unlock Zestaw 1
    public int Unlock_World_2_Latwe_Zestaw = 0;
	string[] World_2_Latwe_Zestaw_0;
	string[] World_2_Latwe_Zestaw_1;
	string[] World_2_Latwe_Zestaw_2;	
	List<string[]> World_2_Latwe;


    [Header("World_2_Trudne")]
    //0 Unlock Zestaw 1
    public int Unlock_World_2_Trunde_Zestaw = 0;

	string[] World_2_Trudne_Zestaw_0;
	string[] World_2_Trudne_Zestaw_1;
	string[] World_2_Trudne_Zestaw_2;
	
	List<string[]> World_2_Trudne;

    [Header("World_2_Spadki")]
    public string[] World_2_Spadki;

	//MegaBoss
    [Header("World_2_Boss")]
    //0 Unlock Zestaw 1
    public int Unlock_World_2_Boss_Zestaw = 0;

    public string[] World_2_Boss_Zestaw_0;
	public string[] World_2_Boss_Zestaw_1;
	public string[] World_2_Boss_Zestaw_2;	


	//ŚWIAT CZWARTY
    [Header("World_3_Latwe")]
    //0 Unlock Zestaw 1
    public int Unlock_World_3_Latwe_Zestaw = 0;

	string[] World_3_Latwe_Zestaw_0;
	string[] World_3_Latwe_Zestaw_1;
	string[] World_3_Latwe_Zestaw_2;
	List<string[]> World_3_Latwe;

    [Header("World_3_Trudne")]
    //0 Unlock Zestaw 1
    public int Unlock_World_3_Trunde_Zestaw = 0;

	string[] World_3_Trudne_Zestaw_0;
	string[] World_3_Trudne_Zestaw_1;
	string[] World_3_Trudne_Zestaw_2;
	List<string[]> World_3_Trudne;

    [Header("World_3_Spadki")]
    public string[] World_3_Spadki;

	//MegaBoss
    [Header("World_3_Boss")]
    //0 Unlock Zestaw 1
    public int Unlock_World_3_Boss_Zestaw = 0;

    public string[] World_3_Boss_Zestaw_0;
	public string[] World_3_Boss_Zestaw_1;
	public string[] World_3_Boss_Zestaw_2;	


     
	/// <summary>
	/// Scenes loaded before the random sets while BylLewelTutorial is false.
	/// </summary>
	public string[] TutorialLewel;

	/// <summary>
	/// Gates WczytajTeren between tutorial scenes and random sets. It is set once Tutor_L_id
	/// reaches TutorialLewel.Length - 1, or by ResetowanieGry when DataCR.instance.Tutorial is
	/// already set.
	/// </summary>
	private bool BylLewelTutorial = false;

	public int IloscZestawow = 3;

	public int Tutor_L_id = 0;

    public string[] Bossy;
    public string[] MiniBossy; 

    /// <summary>
    /// BTime and BSkala are written by Odrodzenie just before it spawns each bomb.
    /// </summary>
    public float BSkala;
    public float BTime;

    /// <summary>
    /// World number last computed by LosujZestawLatwy or LosujZestawTrudny from TempLewelExp.
    /// </summary>
    public int WorldUnlock = 0;


    /// <summary>
    /// Fills Bossy and MiniBossy with prefab paths under Resources.
    /// </summary>
    private void NazyBosow()
    {
        Bossy = new string[4];
        Bossy[0] = "Prefab/WozBoss";
        Bossy[1] = "Prefab/WozBoss2";
        Bossy[2] = "Prefab/WozBoss3";
        Bossy[3] = "Prefab/WozBoss4";


        MiniBossy = new string[1];
        MiniBossy[0] = "Prefab/KonRyc_B";
    }


    /// <summary>
    /// Rebuilds ZamkiNazwy from the four inspector arrays. Any of them left null makes its Length
    /// read throw.
    /// </summary>
    private void NazwyZamkow()
    {
        ZamkiNazwy = new List<string>();
        for(int i = 0; i < World0_Zamek.Length;i++){
			ZamkiNazwy.Add(World0_Zamek[i]);
		}

		for(int i = 0; i < World1_Zamek.Length;i++){
			ZamkiNazwy.Add(World1_Zamek[i]);
		}

		for(int i = 0; i < World2_Zamek.Length;i++){
			ZamkiNazwy.Add(World2_Zamek[i]);
		}

		for(int i = 0; i < World3_Zamek.Length;i++){
			ZamkiNazwy.Add(World3_Zamek[i]);
		}
    }


	 /// <summary>
	 /// Called from Awake before LosujZestawLatwy, which indexes these lists. It also runs
	 /// NazyBosow and NazwyZamkow. In each world, set 0 holds 5 scene names and sets 1 and 2 hold 3
	 /// each.
	 /// </summary>
	 private void NazwyLeweli_Latwe()
    {

        NazyBosow();
        NazwyZamkow();


		// Two names alternate over four entries. WczytajTeren marks the tutorial done when
		// Tutor_L_id reaches Length - 1 = 3, so entries 0, 1 and 2 are loaded and entry 3 is not.
		TutorialLewel = new string[4];
		TutorialLewel[0] = "W0_T_0";
		TutorialLewel[1] = "W0_T_1";
		TutorialLewel[2] = "W0_T_0";
		TutorialLewel[3] = "W0_T_1";

			//SWIAT ZEROOOOOOOO
			//////////////////////////////////////////////////////////////////////////
			///ZESTAW_0
			World_0_Latwe_Zestaw_0 = new string[5];

			World_0_Latwe_Zestaw_0[0] = "W0_L_Z0_L0";
			World_0_Latwe_Zestaw_0[1] = "W0_L_Z0_L1";

			World_0_Latwe_Zestaw_0[2] = "W0_L_Z0_L2";

			World_0_Latwe_Zestaw_0[3] = "W0_L_Z0_L3";

			World_0_Latwe_Zestaw_0[4] = "W0_L_Z0_L4";

			///ZESTAW_1
			World_0_Latwe_Zestaw_1 = new string[3];
			World_0_Latwe_Zestaw_1[0] = "W0_L_Z1_L0";
			World_0_Latwe_Zestaw_1[1] = "W0_L_Z1_L1";
			World_0_Latwe_Zestaw_1[2] = "W0_L_Z1_L2";

			///ZESTAW_2
			World_0_Latwe_Zestaw_2 = new string[3];
			World_0_Latwe_Zestaw_2[0] = "W0_L_Z2_L0";
			World_0_Latwe_Zestaw_2[1] = "W0_L_Z2_L1";
			World_0_Latwe_Zestaw_2[2] = "W0_L_Z2_L2";


			// List position equals set number, and the draw picks a position from 0 up to the
			// Unlock value.
			World_0_Latwe = new List<string[]>();
			World_0_Latwe.Add(World_0_Latwe_Zestaw_0);
			World_0_Latwe.Add(World_0_Latwe_Zestaw_1);
			World_0_Latwe.Add(World_0_Latwe_Zestaw_2);


		//WORLD 1


			//ZESTAW_0
			World_1_Latwe_Zestaw_0 = new string[5];

			World_1_Latwe_Zestaw_0[0] = "W1_L_Z0_L0";
			World_1_Latwe_Zestaw_0[1] = "W1_L_Z0_L1";

			World_1_Latwe_Zestaw_0[2] = "W1_L_Z0_L2";

			World_1_Latwe_Zestaw_0[3] = "W1_L_Z0_L3";

			World_1_Latwe_Zestaw_0[4] = "W1_L_Z0_L4";

			///ZESTAW_1
			World_1_Latwe_Zestaw_1 = new string[3];
			World_1_Latwe_Zestaw_1[0] = "W1_L_Z1_L0";
			World_1_Latwe_Zestaw_1[1] = "W1_L_Z1_L1";
			World_1_Latwe_Zestaw_1[2] = "W1_L_Z1_L2";

			///ZESTAW_2
			World_1_Latwe_Zestaw_2 = new string[3];
			World_1_Latwe_Zestaw_2[0] = "W1_L_Z2_L0";
			World_1_Latwe_Zestaw_2[1] = "W1_L_Z2_L1";
			World_1_Latwe_Zestaw_2[2] = "W1_L_Z2_L2";


			World_1_Latwe = new List<string[]>();
			World_1_Latwe.Add(World_1_Latwe_Zestaw_0);
			World_1_Latwe.Add(World_1_Latwe_Zestaw_1);
			World_1_Latwe.Add(World_1_Latwe_Zestaw_2);


		//WORLD 2
			World_2_Latwe_Zestaw_0 = new string[5];

			World_2_Latwe_Zestaw_0[0] = "W2_L_Z0_L0";
			World_2_Latwe_Zestaw_0[1] = "W2_L_Z0_L1";

			World_2_Latwe_Zestaw_0[2] = "W2_L_Z0_L2";

			World_2_Latwe_Zestaw_0[3] = "W2_L_Z0_L3";

			World_2_Latwe_Zestaw_0[4] = "W2_L_Z0_L4";

			///ZESTAW_1
			World_2_Latwe_Zestaw_1 = new string[3];
			World_2_Latwe_Zestaw_1[0] = "W2_L_Z1_L0";
			World_2_Latwe_Zestaw_1[1] = "W2_L_Z1_L1";
			World_2_Latwe_Zestaw_1[2] = "W2_L_Z1_L2";

			///ZESTAW_2
			World_2_Latwe_Zestaw_2 = new string[3];
			World_2_Latwe_Zestaw_2[0] = "W2_L_Z2_L0";
			World_2_Latwe_Zestaw_2[1] = "W2_L_Z2_L1";
			World_2_Latwe_Zestaw_2[2] = "W2_L_Z2_L2";



			World_2_Latwe = new List<string[]>();
			World_2_Latwe.Add(World_2_Latwe_Zestaw_0);
			World_2_Latwe.Add(World_2_Latwe_Zestaw_1);
			World_2_Latwe.Add(World_2_Latwe_Zestaw_2);


		//WORLD 3
			World_3_Latwe_Zestaw_0 = new string[5];

			World_3_Latwe_Zestaw_0[0] = "W3_L_Z0_L0";
			World_3_Latwe_Zestaw_0[1] = "W3_L_Z0_L1";

			World_3_Latwe_Zestaw_0[2] = "W3_L_Z0_L2";

			World_3_Latwe_Zestaw_0[3] = "W3_L_Z0_L3";

			World_3_Latwe_Zestaw_0[4] = "W3_L_Z0_L4";

			///ZESTAW_1
			World_3_Latwe_Zestaw_1 = new string[3];
			World_3_Latwe_Zestaw_1[0] = "W3_L_Z1_L0";
			World_3_Latwe_Zestaw_1[1] = "W3_L_Z1_L1";
			World_3_Latwe_Zestaw_1[2] = "W3_L_Z1_L2";

			///ZESTAW_2
			World_3_Latwe_Zestaw_2 = new string[3];
			World_3_Latwe_Zestaw_2[0] = "W3_L_Z2_L0";
			World_3_Latwe_Zestaw_2[1] = "W3_L_Z2_L1";
			World_3_Latwe_Zestaw_2[2] = "W3_L_Z2_L2";


			World_3_Latwe = new List<string[]>();
			World_3_Latwe.Add(World_3_Latwe_Zestaw_0);
			World_3_Latwe.Add(World_3_Latwe_Zestaw_1);
			World_3_Latwe.Add(World_3_Latwe_Zestaw_2);
    }

	/// <summary>
	/// ////////////////////////////////////////////////TRUDNE
	/// </summary>
	private void NazwaLeweli_Trudne()
	{
		   ////
		   /// ///TRUDNE//////////
		   /// 
		      World_0_Trudne_Zestaw_0 = new string[5];

			World_0_Trudne_Zestaw_0[0] = "W0_T_Z0_L0";
			World_0_Trudne_Zestaw_0[1] = "W0_T_Z0_L1";

			World_0_Trudne_Zestaw_0[2] = "W0_T_Z0_L2";

			World_0_Trudne_Zestaw_0[3] = "W0_T_Z0_L3";

			World_0_Trudne_Zestaw_0[4] = "W0_T_Z0_L4";

		   ///ZESTAW_1
		   World_0_Trudne_Zestaw_1 = new string[3];
		   World_0_Trudne_Zestaw_1[0] = "W0_T_Z1_L0";
		   World_0_Trudne_Zestaw_1[1] = "W0_T_Z1_L1";
		   World_0_Trudne_Zestaw_1[2] = "W0_T_Z1_L2";

		   ///ZESTAW_2
		   World_0_Trudne_Zestaw_2 = new string[3];
		   World_0_Trudne_Zestaw_2[0] = "W0_T_Z2_L0";
		   World_0_Trudne_Zestaw_2[1] = "W0_T_Z2_L1";
		   World_0_Trudne_Zestaw_2[2] = "W0_T_Z2_L2";
		 

		   World_0_Trudne = new List<string[]>();
		   World_0_Trudne.Add(World_0_Trudne_Zestaw_0);
		   World_0_Trudne.Add(World_0_Trudne_Zestaw_1);
		   World_0_Trudne.Add(World_0_Trudne_Zestaw_2);


		   //WORLD 1


		   //ZESTAW_0
		   World_1_Trudne_Zestaw_0 = new string[5];

		   World_1_Trudne_Zestaw_0[0] = "W1_T_Z0_L0";
		   World_1_Trudne_Zestaw_0[1] = "W1_T_Z0_L1";
		   World_1_Trudne_Zestaw_0[2] = "W1_T_Z0_L2";
		   World_1_Trudne_Zestaw_0[3] = "W1_T_Z0_L3";
		   World_1_Trudne_Zestaw_0[4] = "W1_T_Z0_L4";

		   ///ZESTAW_1
		   World_1_Trudne_Zestaw_1 = new string[3];
		   World_1_Trudne_Zestaw_1[0] = "W1_T_Z1_L0";
		   World_1_Trudne_Zestaw_1[1] = "W1_T_Z1_L1";
		   World_1_Trudne_Zestaw_1[2] = "W1_T_Z1_L2";

		   ///ZESTAW_2
		   World_1_Trudne_Zestaw_2 = new string[3];
		   World_1_Trudne_Zestaw_2[0] = "W1_T_Z2_L0";
		   World_1_Trudne_Zestaw_2[1] = "W1_T_Z2_L1";
		   World_1_Trudne_Zestaw_2[2] = "W1_T_Z2_L2";

		   World_1_Trudne = new List<string[]>();
		   World_1_Trudne.Add(World_1_Trudne_Zestaw_0);
		   World_1_Trudne.Add(World_1_Trudne_Zestaw_1);
		   World_1_Trudne.Add(World_1_Trudne_Zestaw_2);


		   //WORLD 2
		   World_2_Trudne_Zestaw_0 = new string[5];

		   World_2_Trudne_Zestaw_0[0] = "W2_T_Z0_L0";
		   World_2_Trudne_Zestaw_0[1] = "W2_T_Z0_L1";

		   World_2_Trudne_Zestaw_0[2] = "W2_T_Z0_L2";

		   World_2_Trudne_Zestaw_0[3] = "W2_T_Z0_L3";

		   World_2_Trudne_Zestaw_0[4] = "W2_T_Z0_L4";

		   ///ZESTAW_1
		   World_2_Trudne_Zestaw_1 = new string[3];
		   World_2_Trudne_Zestaw_1[0] = "W2_T_Z1_L0";
		   World_2_Trudne_Zestaw_1[1] = "W2_T_Z1_L1";
		   World_2_Trudne_Zestaw_1[2] = "W2_T_Z1_L2";

		   ///ZESTAW_2
		   World_2_Trudne_Zestaw_2 = new string[3];
		   World_2_Trudne_Zestaw_2[0] = "W2_T_Z2_L0";
		   World_2_Trudne_Zestaw_2[1] = "W2_T_Z2_L1";
		   World_2_Trudne_Zestaw_2[2] = "W2_T_Z2_L2";

		   World_2_Trudne = new List<string[]>();
		   World_2_Trudne.Add(World_2_Trudne_Zestaw_0);
		   World_2_Trudne.Add(World_2_Trudne_Zestaw_1);
		   World_2_Trudne.Add(World_2_Trudne_Zestaw_2);


		   //WORLD 3
		   World_3_Trudne_Zestaw_0 = new string[5];

		   World_3_Trudne_Zestaw_0[0] = "W3_T_Z0_L0";
		   World_3_Trudne_Zestaw_0[1] = "W3_T_Z0_L1";
		   World_3_Trudne_Zestaw_0[2] = "W3_T_Z0_L2";
		   World_3_Trudne_Zestaw_0[3] = "W3_T_Z0_L3";
		   World_3_Trudne_Zestaw_0[4] = "W3_T_Z0_L4";
		   ///ZESTAW_1
		   World_3_Trudne_Zestaw_1 = new string[3];
		   World_3_Trudne_Zestaw_1[0] = "W3_T_Z1_L0";
		   World_3_Trudne_Zestaw_1[1] = "W3_T_Z1_L1";
		   World_3_Trudne_Zestaw_1[2] = "W3_T_Z1_L2";
		 
		   ///ZESTAW_2
		   World_3_Trudne_Zestaw_2 = new string[3];
		   World_3_Trudne_Zestaw_2[0] = "W3_T_Z2_L0";
		   World_3_Trudne_Zestaw_2[1] = "W3_T_Z2_L1";
		   World_3_Trudne_Zestaw_2[2] = "W3_T_Z2_L2";

		   World_3_Trudne = new List<string[]>();
		   World_3_Trudne.Add(World_3_Trudne_Zestaw_0);
		   World_3_Trudne.Add(World_3_Trudne_Zestaw_1);
		   World_3_Trudne.Add(World_3_Trudne_Zestaw_2);



		 
		   //BAZA LOOP
		   World_BazaLoopLista = new List<string[]>();
		   // Order is significant: list index must equal the world number that KtorySwiat returns.
		   World_BazaLoopLista.Add(World0_BazaLoop);
		   World_BazaLoopLista.Add(World1_BazaLoop);
		   World_BazaLoopLista.Add(World2_BazaLoop);
		   World_BazaLoopLista.Add(World3_BazaLoop);  
	}

    /// <summary>
    /// Fills World_0_Spadki with three scene names. Awake calls this after the easy and hard
    /// tables.
    /// </summary>
    private void Nazwy_Spadki()
    {
        World_0_Spadki = new string[3];
        World_0_Spadki[0] = "W0_S0";
        World_0_Spadki[1] = "W0_S1";
        World_0_Spadki[2] = "W0_S2";
    }

    /// <summary>
    /// Fills the three world-0 boss sets with four scene names each.
    /// </summary>
    private void Nazwa_BossLoop()
    {
        World_0_Boss_Zestaw_0 = new string[4];
        World_0_Boss_Zestaw_0[0] = "W0_B_Z0_L0";
        World_0_Boss_Zestaw_0[1] = "W0_B_Z0_L1";
        World_0_Boss_Zestaw_0[2] = "W0_B_Z0_L2";
        World_0_Boss_Zestaw_0[3] = "W0_B_Z0_L3";

        World_0_Boss_Zestaw_1 = new string[4];
        World_0_Boss_Zestaw_1[0] = "W0_B_Z1_L0";
        World_0_Boss_Zestaw_1[1] = "W0_B_Z1_L1";
        World_0_Boss_Zestaw_1[2] = "W0_B_Z1_L2";
        World_0_Boss_Zestaw_1[3] = "W0_B_Z1_L3";

        World_0_Boss_Zestaw_2 = new string[4];
        World_0_Boss_Zestaw_2[0] = "W0_B_Z2_L0";
        World_0_Boss_Zestaw_2[1] = "W0_B_Z2_L1";
        World_0_Boss_Zestaw_2[2] = "W0_B_Z2_L2";
        World_0_Boss_Zestaw_2[3] = "W0_B_Z2_L3";
    }

    /// <summary>
    /// True from StartSinlePlay until WyjscieInterface. The loops in SpamPowerUp and Co3Sekundy run
    /// only while it stays true.
    /// </summary>
    public bool GameOn = false;


    /// <summary>
    /// Maps TempLewelExp to a world and an unlock level, then draws IloscLatwych scene names into
    /// WylosowaneLatwe. The first level of a world draws from set 0 only, the second from sets 0 to
    /// 1, and the third or later from sets 0 to 2. Levels 13 and above map back to world 0 with
    /// TempLewelExp &gt;= 3, so they draw from all three sets.
    /// </summary>
    private void LosujZestawLatwy()
    {
        WorldUnlock = KtorySwiat(TempLewelExp);
        // A level of 0 maps to world 0 but matches none of the inner branches, so the Unlock field
        // keeps its previous value.
        if(WorldUnlock == 0)
        {
            if(TempLewelExp == 1)
            {
                Unlock_World_0_Latwe_Zestaw = 0;
            }
            else if(TempLewelExp == 2)
            {
                Unlock_World_0_Latwe_Zestaw = 1;
            }
            else if(TempLewelExp >= 3)
            {
                Unlock_World_0_Latwe_Zestaw = 2;
            }
        }
        else if(WorldUnlock == 1)
        {
            if (TempLewelExp == 4)
            {
                Unlock_World_1_Latwe_Zestaw = 0;
            }
            else if (TempLewelExp == 5)
            {
                Unlock_World_1_Latwe_Zestaw = 1;
            }
            else if (TempLewelExp >= 6)
            {
                Unlock_World_1_Latwe_Zestaw = 2;
            }
        }
        else if(WorldUnlock == 2)
        {
            if (TempLewelExp == 7)
            {
                Unlock_World_2_Latwe_Zestaw = 0;
            }
            else if (TempLewelExp == 8)
            {
                Unlock_World_2_Latwe_Zestaw = 1;
            }
            else if (TempLewelExp >= 9)
            {
                Unlock_World_2_Latwe_Zestaw = 2;
            }
        }
        else if(WorldUnlock == 3)
        {
            if (TempLewelExp == 10)
            {
                Unlock_World_3_Latwe_Zestaw = 0;
            }
            else if (TempLewelExp == 11)
            {
                Unlock_World_3_Latwe_Zestaw = 1;
            }
            else if (TempLewelExp >= 12)
            {
                Unlock_World_3_Latwe_Zestaw = 2;
            }
        }


        WylosowaneLatwe.Clear();

		WylosowaneLatwe = new List<string>();

		string LewelIdTemp = string.Empty;

		if(WorldUnlock == 0){
			
			
			// Each nested do-while rejects a pick equal to one of the last four entries and starts
			// over from the innermost draw. With 5 draws, the 5th is compared with all 4 earlier
			// ones, so every name in the result is distinct. The eligible sets must therefore hold
			// at least IloscLatwych names, or the loop cannot finish. With unlock 0, set 0 holds
			// exactly 5.
			for(int i = 0; i < IloscLatwych; i++){
				do{
					do{
						do{
							do{
								
								// The integer Random.Range excludes its upper bound, so j runs
								// from 0 to the Unlock value. Picking a set first and then a name
								// in it favours the smaller sets: with unlock 2, a name in set 1
								// has chance 1/3 × 1/3 = 1/9, while a name in set 0 has 1/3 × 1/5
								// = 1/15.
								int j = Random.Range(0,Unlock_World_0_Latwe_Zestaw+1);

								int k = World_0_Latwe[j].Length;
								int l = Random.Range(0,k);

								LewelIdTemp = World_0_Latwe[j][l];
							}while(WylosowaneLatwe.Count >= 1 && WylosowaneLatwe[WylosowaneLatwe.Count-1] == LewelIdTemp);
						}while(WylosowaneLatwe.Count >= 2 && WylosowaneLatwe[WylosowaneLatwe.Count-2]  == LewelIdTemp);
					}while(WylosowaneLatwe.Count >= 3 && WylosowaneLatwe[WylosowaneLatwe.Count-3] == LewelIdTemp);
				}while(WylosowaneLatwe.Count >= 4 && WylosowaneLatwe[WylosowaneLatwe.Count-4]  == LewelIdTemp);
				WylosowaneLatwe.Add(LewelIdTemp);
			}
		}
		else if(WorldUnlock == 1){
			for(int i = 0; i < IloscLatwych; i++){
				do{
					do{
						do{
							do{
								int j = Random.Range(0,Unlock_World_1_Latwe_Zestaw+1);

								int k = World_1_Latwe[j].Length;
								int l = Random.Range(0,k);
								
								LewelIdTemp = World_1_Latwe[j][l];
							}while(WylosowaneLatwe.Count >= 1 && WylosowaneLatwe[WylosowaneLatwe.Count-1] == LewelIdTemp);
						}while(WylosowaneLatwe.Count >= 2 && WylosowaneLatwe[WylosowaneLatwe.Count-2]  == LewelIdTemp);
					}while(WylosowaneLatwe.Count >= 3 && WylosowaneLatwe[WylosowaneLatwe.Count-3] == LewelIdTemp);
				}while(WylosowaneLatwe.Count >= 4 && WylosowaneLatwe[WylosowaneLatwe.Count-4]  == LewelIdTemp);
				WylosowaneLatwe.Add(LewelIdTemp);
			}
		}
		else if(WorldUnlock == 2){
			for(int i = 0; i < IloscLatwych; i++){
				do{
					do{
						do{
							do{
								int j = Random.Range(0,Unlock_World_2_Latwe_Zestaw+1);

								int k = World_2_Latwe[j].Length;
								int l = Random.Range(0,k);
								
								LewelIdTemp = World_2_Latwe[j][l];
							}while(WylosowaneLatwe.Count >= 1 && WylosowaneLatwe[WylosowaneLatwe.Count-1] == LewelIdTemp);
						}while(WylosowaneLatwe.Count >= 2 && WylosowaneLatwe[WylosowaneLatwe.Count-2]  == LewelIdTemp);
					}while(WylosowaneLatwe.Count >= 3 && WylosowaneLatwe[WylosowaneLatwe.Count-3] == LewelIdTemp);
				}while(WylosowaneLatwe.Count >= 4 && WylosowaneLatwe[WylosowaneLatwe.Count-4]  == LewelIdTemp);
				WylosowaneLatwe.Add(LewelIdTemp);
			}
		}
		else if(WorldUnlock == 3){
			for(int i = 0; i < IloscLatwych; i++){
				do{
					do{
						do{
							do{
								int j = Random.Range(0,Unlock_World_3_Latwe_Zestaw+1);

								int k = World_3_Latwe[j].Length;
								int l = Random.Range(0,k);
								LewelIdTemp = World_3_Latwe[j][l];
							}while(WylosowaneLatwe.Count >= 1 && WylosowaneLatwe[WylosowaneLatwe.Count-1] == LewelIdTemp);
						}while(WylosowaneLatwe.Count >= 2 && WylosowaneLatwe[WylosowaneLatwe.Count-2]  == LewelIdTemp);
					}while(WylosowaneLatwe.Count >= 3 && WylosowaneLatwe[WylosowaneLatwe.Count-3] == LewelIdTemp);
				}while(WylosowaneLatwe.Count >= 4 && WylosowaneLatwe[WylosowaneLatwe.Count-4]  == LewelIdTemp);
				WylosowaneLatwe.Add(LewelIdTemp);
			}
		}
    }

    /// <summary>
    /// Hard scene names for the current level. WczytajTeren walks them with NaliczanieTerenowTrud.
    /// </summary>
    public List<string> WylosowaneTrudne;
    
	
	/// <summary>
	/// Same mapping and distinct-draw rule as LosujZestawLatwy, but it fills WylosowaneTrudne with
	/// IloscTrudnych (4) names. Each world's set 0 alone holds 5 names, so the draw always has
	/// enough to choose from.
	/// </summary>
	private void LosujZestawTrudny()
    {
        WorldUnlock = KtorySwiat(TempLewelExp);
        if (WorldUnlock == 0)
        {
            if (TempLewelExp == 1)
            {
                Unlock_World_0_Trunde_Zestaw = 0;
            }
            else if (TempLewelExp == 2)
            {
                Unlock_World_0_Trunde_Zestaw = 1;
            }
            else if (TempLewelExp >= 3)
            {
                Unlock_World_0_Trunde_Zestaw = 2;
            }
        }

        if (WorldUnlock == 1)
        {
            if (TempLewelExp == 4)
            {
                Unlock_World_1_Trunde_Zestaw = 0;
            }
            else if (TempLewelExp == 5)
            {
                Unlock_World_1_Trunde_Zestaw = 1;
            }
            else if (TempLewelExp >= 6)
            {
                Unlock_World_1_Trunde_Zestaw = 2;
            }
        }

        if (WorldUnlock == 2)
        {
            if (TempLewelExp == 7)
            {
                Unlock_World_2_Trunde_Zestaw = 0;
            }
            else if (TempLewelExp == 8)
            {
                Unlock_World_2_Trunde_Zestaw = 1;
            }
            else if (TempLewelExp >= 9)
            {
                Unlock_World_2_Trunde_Zestaw = 2;
            }
        }

        if (WorldUnlock == 3)
        {
            if (TempLewelExp == 10)
            {
                Unlock_World_3_Trunde_Zestaw = 0;
            }
            else if (TempLewelExp == 11)
            {
                Unlock_World_3_Trunde_Zestaw = 1;
            }
            else if (TempLewelExp >= 12)
            {
                Unlock_World_3_Trunde_Zestaw = 2;
            }
        }

		WylosowaneTrudne.Clear();

		WylosowaneTrudne = new List<string>();

		string LewelIdTemp = string.Empty;

        WorldUnlock = KtorySwiat(TempLewelExp);

		if(WorldUnlock == 0){
			for(int i = 0; i < IloscTrudnych; i++){
				do{
					do{
						do{
							do{	
								int j = Random.Range(0,Unlock_World_0_Trunde_Zestaw+1);

								int k = World_0_Trudne[j].Length;
								int l = Random.Range(0,k);
								
								LewelIdTemp = World_0_Trudne[j][l];
							}while(WylosowaneTrudne.Count >= 1 && WylosowaneTrudne[WylosowaneTrudne.Count-1] == LewelIdTemp);
						}while(WylosowaneTrudne.Count >= 2 && WylosowaneTrudne[WylosowaneTrudne.Count-2]  == LewelIdTemp);
					}while(WylosowaneTrudne.Count >= 3 && WylosowaneTrudne[WylosowaneTrudne.Count-3] == LewelIdTemp);
				}while(WylosowaneTrudne.Count >= 4 && WylosowaneTrudne[WylosowaneTrudne.Count-4]  == LewelIdTemp);
				WylosowaneTrudne.Add(LewelIdTemp);
			}
		}
		else if(WorldUnlock == 1){
			for(int i = 0; i < IloscTrudnych; i++){
				do{
					do{
						do{
							do{	
								int j = Random.Range(0,Unlock_World_1_Trunde_Zestaw+1);

								int k = World_1_Trudne[j].Length;
								int l = Random.Range(0,k);
								
								LewelIdTemp = World_1_Trudne[j][l];
							}while(WylosowaneTrudne.Count >= 1 && WylosowaneTrudne[WylosowaneTrudne.Count-1] == LewelIdTemp);
						}while(WylosowaneTrudne.Count >= 2 && WylosowaneTrudne[WylosowaneTrudne.Count-2]  == LewelIdTemp);
					}while(WylosowaneTrudne.Count >= 3 && WylosowaneTrudne[WylosowaneTrudne.Count-3] == LewelIdTemp);
				}while(WylosowaneTrudne.Count >= 4 && WylosowaneTrudne[WylosowaneTrudne.Count-4]  == LewelIdTemp);
				WylosowaneTrudne.Add(LewelIdTemp);
			}
		}
		else if(WorldUnlock == 2){
			for(int i = 0; i < IloscTrudnych; i++){
				do{
					do{
						do{
							do{	
								int j = Random.Range(0,Unlock_World_2_Trunde_Zestaw+1);

								int k = World_2_Trudne[j].Length;
								int l = Random.Range(0,k);
								
								LewelIdTemp = World_2_Trudne[j][l];
							}while(WylosowaneTrudne.Count >= 1 && WylosowaneTrudne[WylosowaneTrudne.Count-1] == LewelIdTemp);
						}while(WylosowaneTrudne.Count >= 2 && WylosowaneTrudne[WylosowaneTrudne.Count-2]  == LewelIdTemp);
					}while(WylosowaneTrudne.Count >= 3 && WylosowaneTrudne[WylosowaneTrudne.Count-3] == LewelIdTemp);
				}while(WylosowaneTrudne.Count >= 4 && WylosowaneTrudne[WylosowaneTrudne.Count-4]  == LewelIdTemp);
				WylosowaneTrudne.Add(LewelIdTemp);
			}
		}
		else if(WorldUnlock == 3){
			for(int i = 0; i < IloscTrudnych; i++){
				do{
					do{
						do{
							do{	
								int j = Random.Range(0,Unlock_World_3_Trunde_Zestaw+1);

								int k = World_3_Trudne[j].Length;
								int l = Random.Range(0,k);
								
								LewelIdTemp = World_3_Trudne[j][l];
							}while(WylosowaneTrudne.Count >= 1 && WylosowaneTrudne[WylosowaneTrudne.Count-1] == LewelIdTemp);
						}while(WylosowaneTrudne.Count >= 2 && WylosowaneTrudne[WylosowaneTrudne.Count-2]  == LewelIdTemp);
					}while(WylosowaneTrudne.Count >= 3 && WylosowaneTrudne[WylosowaneTrudne.Count-3] == LewelIdTemp);
				}while(WylosowaneTrudne.Count >= 4 && WylosowaneTrudne[WylosowaneTrudne.Count-4]  == LewelIdTemp);
				WylosowaneTrudne.Add(LewelIdTemp);
			}
		}
    }

    //KOMBO
    public void ZliczanieKombo(Vector3 Poz)
    {
        if (!JestKombo)
        {
            JestKombo = true;
            CzasK = 10;
            ileKombo++;
            StartCoroutine(ZliacznieKombo());
        }
        else
        {
            CzasK = 10;
            ileKombo++;
            PokazKombo(Poz);
        }

        // Example: on the 100th counted kill the boost fires, the counter returns to 0 and the
        // next boost needs 110 kills.
        IleMamDoOgnia++;
        if (IleMamDoOgnia >= IleDoOgnia)
        {
            IleMamDoOgnia = 0;
            IleDoOgnia += 10;
            MamOgien();
        }
    }

    /// <summary>
    /// Counts one destruction within a 50-tick window. A count of exactly 3 shows the first bonus.
    /// A count of 5 or more shows the second bonus, which resets the count to 0. While the window
    /// is open the count then restarts, so three more destructions show the first bonus again.
    /// </summary>
    public void ZliczanieDestuction(Vector3 Poz)
    {
        PozSuperJump = Poz;
        if (!JestKomboD)
        {
            JestKomboD = true;
            CzasD = 50;
            ileKomboD++;
            StartCoroutine(ZliacznieDestr());
        }
        else
        {
            CzasD = 50;
            ileKomboD++;
            if (ileKomboD == 3)
            {
                PokazKomboD();
            }

            if (ileKomboD >= 5)
            {
                PokazKomboR();
            }
        }
    }

    /// <summary>
    /// Turning the label off first makes SetActive(true) a real off-to-on change even when it is
    /// already showing.
    /// </summary>
    private void PokazKomboD()
    {
        AudioManager.instance.Audio4FromString("Struna", 1, 1);
        DestrNumberLebel.text = ileKomboD.ToString();
        if (BonusDestrNapis.gameObject.activeSelf)
        {
            BonusDestrNapis.gameObject.SetActive(false);
        }
        BonusDestrNapis.gameObject.SetActive(true);
        
    }

    private void PokazKomboR()
    {
        AudioManager.instance.Audio4FromString("Struna", 1.2f, 1);
        // The label shows the count (5 or more) before PokazKomboR clears it.
        DestrNumberLebel.text = ileKomboD.ToString();
        if (BonusRevanNapis.gameObject.activeSelf)
        {
            BonusRevanNapis.gameObject.SetActive(false);
        }
        BonusRevanNapis.gameObject.SetActive(true);
        ileKomboD = 0;
    }

    /// <summary>
    /// Shows the fire progress and combo count, then punches the combo object from scale 40 to 50
    /// and hides it when the tween ends. A newer combo destroys the older tween, so the animation
    /// restarts.
    /// </summary>
    private void PokazKombo(Vector3 Poz)
    {
        IleMamDoOgniaLabel.text = IleMamDoOgnia.ToString() + "/" + IleDoOgnia;
        ObjKomboKill.gameObject.SetActive(true);
        ObjKomboKill.localScale = new Vector3(40, 40, 40);
        KomboLabel.text = ileKombo.ToString();
        if (TweenKombKill != null) // if there's a reference to the tween
        {
                TweenKombKill.destroy(); // destroy the tween
        }
        // The ease type is a global default in Go. Each method here that starts a tween sets it
        // right before calling Go.to.
        Go.defaultEaseType = GoEaseType.ElasticPunch;

        TweenKombKill = Go.to(ObjKomboKill,1.0f,new GoTweenConfig().scale(new Vector3(50,50,50)).onComplete(delegate(AbstractGoTween c)
        {
            NaKoniecKomb();
        }));
    }

    void NaKoniecKomb()
    {
        ObjKomboKill.gameObject.SetActive(false);
    }

    private void PodliczKombo()
    {
        ileKombo = 0;
    }

    private void PodliczKomboD()
    {
        ileKomboD = 0;
    }

    /// <summary>
    /// Plays a sound and switches on the player's boost.
    /// </summary>
    private void MamOgien()
    {
        AudioManager.instance.Audio4FromString("Rekord", 1, 1);
        Kulka.instance.BoostOn = true;
    }


    /// <summary>
    /// Every kill in ZliczanieKombo sets CzasK back to 10, so this loop lasts until no kill has
    /// come for 10 ticks. WaitForSeconds uses scaled time, so slow motion stretches the window in
    /// real seconds.
    /// </summary>
    IEnumerator ZliacznieKombo()
    {
        while (CzasK > 0)
        {
            yield return new WaitForSeconds(0.1f);
            CzasK--;
        }
        PodliczKombo();
        JestKombo = false;  
    }

    /// <summary>
    /// Same pattern as ZliacznieKombo, on CzasD and the destruction counters.
    /// </summary>
    IEnumerator ZliacznieDestr()
    {
        while (CzasD > 0)
        {
            yield return new WaitForSeconds(0.1f);
            CzasD--;
        }
        PodliczKomboD();
        JestKomboD = false;
    }



    /// <summary>
    /// Stores the amount and position in KasaAmount and ScorePoz, then spawns Bonus_1 from the GUI
    /// pool at that position.
    /// </summary>
    public void Score(int Ile, Vector3 Gdzie)
    {
		KasaAmount = Ile;
        ScorePoz = Gdzie;
		PoolManager.Pools["GUI"].Spawn(ObiektyManager.instance.Bonus_1,Gdzie,Quaternion.identity);
    }

    /// <summary>
    /// Handler for GradientBackground.ZmieniamTlo, subscribed in Start and removed in OnDisable. It
    /// tweens CienKolor to the fill color at index ktore over the given time, replacing any earlier
    /// color tween.
    /// </summary>
    private void ZmieniamTlo(int ktore, float time){
		
		Go.defaultEaseType = GoEaseType.QuadInOut;
		// kill any existing tween
		if (myTween != null) // if there's a reference to the tween
			myTween.destroy(); // destroy the tween

		myTween = Go.to(this, time, new GoTweenConfig()
			.colorProp("CienKolor", GradientBackground.instance.Plan1_Fill[ktore])
		);
	}

    /// <summary>
    /// Tweens SlowMo to TimeToSlow over _Time. When that ends, KoniecSlomo waits TimePrzerwa and
    /// then tweens back to 1 over TimeWyjscie. Example from StartBossF, (0.3, 0.2, 0.1, 0.9): down
    /// to 0.3 in 0.2, hold 0.1, back to 1 over 0.9. Nothing is started while paused.
    /// </summary>
    public void SlowMotion(float TimeToSlow, float _Time, float TimePrzerwa,float TimeWyjscie)
    {
        Camera_T.instance.Shake(0.01f, 0);
        if (_tweenSloMo != null) // if there's a reference to the tween
        {
            _tweenSloMo.destroy(); // destroy the tween
            Go.removeTween(_tweenSloMo);
            _tweenSloMo = null;
        }
        if (_tweenSloMo == null)
        {
            if (!Pauza)
            {
                Go.defaultEaseType = GoEaseType.QuartInOut;
                if (!Pauza)
                {
                    _tweenSloMo = Go.to(this, _Time, new GoTweenConfig()
                    .floatProp("SlowMo", TimeToSlow)
                    .onComplete(delegate(AbstractGoTween c)
                    {
                        KoniecSlomo(TimePrzerwa, TimeWyjscie);
                    }));
                }
            }
        }
    }
    
    /// <summary>
    /// Passing a TimeWyjscie of 0 stops the chain. SloMoE's return tween passes 0, so it does not
    /// loop.
    /// </summary>
    private void KoniecSlomo(float TimePrzerwa, float TimeWyjscie)
    {
        if (!Pauza)
        {
            _tweenSloMo.destroy(); // destroy the tween
            if (TimeWyjscie != 0)
            {
                StartCoroutine(SloMoE(TimePrzerwa, TimeWyjscie));
            }
        }
    }


    /// <summary>
    /// The wait is in scaled time: at a time scale of 0.3, a TimePrzerwa of 0.1 lasts about 0.33
    /// real seconds.
    /// </summary>
    IEnumerator SloMoE(float TimePrzerwa, float TimeWyjscie)
    {
         yield return new WaitForSeconds(TimePrzerwa);
       if (!Pauza)
       {
           SlowMotion(1, TimeWyjscie, 0,0);
       }
    }


    /// <summary>
    /// The order matters here. SlowMo = 1 runs while Pauza is still false, so the time scale starts
    /// at 1. The name tables are built before LosujZestawLatwy reads them. TempLewelExp is still 0
    /// at this point, so this first draw is for world 0 with the inspector's unlock value.
    /// </summary>
    private void Awake()
    {
        Androidd = true;
        CenyWyzszye = true;
        Destroy(IosMenagerObj);

        Application.targetFrameRate = 60;
        Screen.fullScreen = true;
        SlowMo = 1f;
        instance = this;

		NazwyLeweli_Latwe();
		NazwaLeweli_Trudne();
        Nazwy_Spadki();




        // The Pool_P prefab is loaded from Resources and instantiated here. Its spawned copy is
        // kept in PoolP.
        GameObject newPoolP = Resources.Load("Prefab/Pool_P", typeof(GameObject)) as GameObject;
        PoolP = Instantiate(newPoolP);

        LosujZestawLatwy();
    }
    
	
	/// <summary>
	/// Only touch handlers are subscribed here. The background handler is added in Start.
	/// </summary>
	private void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchUp += On_TouchUp;

	}
	private void OnDisable()
	{
		GradientBackground.ZmieniamTlo -= ZmieniamTlo;
		// Wyl runs from both OnDisable and OnDestroy. Removing a handler that is not subscribed
		// has no effect on a C# event.
		Wyl();
	}
	 private void OnDestroy()
	{
		Wyl();
	}
		
	/// <summary>
	/// Test-mode index into LewelStringi. It is incremented before use and wraps to 0 after Length
	/// - 1. With 5 names, starting from 1, the loads are 2, 3, 4, 0, 1, 2 and so on.
	/// </summary>
	public int Wylosowane = 1;

	void Wyl ()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
	}
	
	/// <summary>
	/// Touch start marks the player as touched and sets KierunekP to 1. Touch end below only clears
	/// the touch flag. Both do nothing when no player exists.
	/// </summary>
	void On_TouchStart (Gesture gesture)
	{
		if(Kulka.instance != null){
			Kulka.instance.TouchIs = true;
			Kulka.instance.KierunekP = 1;
		}
    }
	
	void On_TouchUp (Gesture gesture)
	{
		
		if(Kulka.instance != null){
			Kulka.instance.TouchIs = false;
		}
	}

	///Pooling


	IEnumerator PodepnijPlayera()
	{
		while(instance.Player == null) {
			yield return new WaitForSeconds(0.1f);
			if(Kulka.instance != null) {
				instance.Player = Kulka.instance.transform;
				instance.PlayerSkr = Player.GetComponent<Kulka> ();
				Camera_T.instance.target = Player;
				instance.PozStartX = Player.transform.position.x;
				Kulka.instance.GetComponent<Rigidbody2D>().velocity = new Vector2(80, 20);
				yield return new WaitForSeconds(1f);
                if (intManagerSkr.Podstrona == 7)
                {
                    TabliceSkr.StworzTablice(ObiektyManager.instance.Teksty[5] + " " + TempLewelExp.ToString(), string.Empty);
                }
                yield return new WaitForSeconds(2f);
				if(!DataCR.instance.Tutorial && GameOn){
					PokazTutorial();
				}
			}
		}
	}
	//Pokazanie tutoriala
		void PokazTutorial()
		{
			DataCR.instance.Tutorial = true;
			showTutorial = true;
			Pauza = true;
		}

	/// <summary>
	/// Runs as a coroutine: it subscribes the background handler and creates the two lists, then
	/// yields one frame before using Camera_T.instance. The camera follows this object until
	/// PodepnijPlayera retargets it to the player.
	/// </summary>
	IEnumerator Start()
	{ 
		GradientBackground.ZmieniamTlo += ZmieniamTlo;
		Wozy = new List<Transform>();
		WrogNaKoniu = new List<Transform> ();

        yield return null;
        
		Camera_T.instance.target = transform;

	}

    /// <summary>
    /// Clears per-run counters, flags, lists and distance. It reloads TempLewelExp from
    /// DataCR.instance.LevelExp and sets idLewel to 0 so Update can load the first terrain.
    /// PowerUpy and ListZdobLewExp must already exist, since they are cleared and not created here.
    /// </summary>
    public void ResetowanieGry()
    {
        IloscZamrozonych = 0;
        IleStatkow = 0;
        IleMegaBossow = 0;
        IlePrefectJump = 0;
        IleGram = 0;
        ileOwiec = 0;
        IleMegaBosPokNajlMiecz = 0;
        IleDomRozLatajacym = 0;

        

        OdrodzilSie = false;
        IleByloOdzyw = 0;

        idLewel = 0;

		Przyspieszenie = 0;

        CzasK = 10;
        CzasD = 10;
        Czas = 0;

        JestKombo = false;
        JestKomboD = false;
        ileKombo = 0;
        ileKomboD = 0;
        IleMamDoOgnia = 0;
        TimeinGame = 0;
        PowerUpy.Clear();
		ListZdobLewExp.Clear();

        Wylosowane = 1;

        SmothGamoSp = 300;
        VelTemp_ = 0;


        TempLewelExp = DataCR.instance.LevelExp;
        TempPokonDyst = 0;

        BossFight = false;
        JestBossFight = false;
        BazaId = 0;

        MamMagnez = false;

        KoniezZyciaB = false;

        Wrogowie.Clear();
        Wozy.Clear();
        WrogNaKoniu.Clear();
        StartBoss = false;
        PlayerManager.instance.CoinCollected = 0;


        PlayerManager.instance.TempZdobyteLew.Clear();
        PlayerManager.instance.TempZdobyteLew = new List<int>();




        Dystans = 0;
        PodajMonety = 0;


        WczytajNowyZamek = false;

        IloscBosowNaScenie = 0;

        NaliczanieTerenow = 0;
        NaliczanieTerenowTrud = 0;

        // A tutorial already seen in saved data skips the tutorial scenes.
        if(DataCR.instance.Tutorial){
			BylLewelTutorial = true;
		}

    }

    /// <summary>
    /// Spawns the player prefab at the window position, resets the run and raises StartGry(true).
    /// GameOn is set before the power-up coroutines start because their loops test it. Player
    /// binding and the 0.25 s tick follow.
    /// </summary>
    public void StartSinlePlay()
    {
		Instantiate(SinglePlayer, new Vector3(intManagerSkr.Okno.position.x, intManagerSkr.Okno.position.y, transform.position.z), Quaternion.identity);
        // The distance threshold restarts at x = 0 for the new run.
        NewPozX = 0;
		ResetowanieGry();
        if (StartGry != null)
        {
            StartGry(true);
        }
        GameOn = true;
        SpamowaniePowerUpow();
        StartCoroutine(PodepnijPlayera());
        StartCoroutine(Co3Sekundy());
    }

    void Update()
    {
		
			if(CienObj != null && CienObj.Count > 0)
			{
				foreach(tk2dSprite Obiekt in CienObj){
					Obiekt.transform.eulerAngles = new Vector3(0,0,0);
				}
			}


        // The Escape key, which is also the Android back button, goes to the interface manager.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            intManagerSkr.ExitEscape();
        }
        if (Player != null){

                // Level length in distance steps for the current level, as given by PlayerManager.
                int TempDystans = PlayerManager.instance.JakiDystansSetup(TempLewelExp);
                // Once TempPokonDyst passes the level length, distance stops counting until
                // EndBossFight resets TempPokonDyst.
                if (TempPokonDyst <= TempDystans)
                {
			        // Each time the player passes NewPozX, one step is counted and the threshold
			        // moves 50 units ahead of the player. Example: player x 120 against threshold
			        // 0 gives a new threshold of 170 and Dystans 1. At most one step is counted
			        // per frame.
			        if(NewPozX < Player.transform.position.x){
                        NewPozX = Player.transform.position.x + 50;
                    	Dystans += 1;
                        TempPokonDyst += 1 ;
			        }
				    VelLabel.text = ((int)Dystans).ToString();
                    // The boss fight starts 50 steps before the level length: with a length of 300
                    // it starts at 250.
                    if (TempPokonDyst >= (TempDystans - 50) && !BossFight){
                        BossFight = true;
                    }
			    }
				DystLabel.text = OldVel.ToString();

                // With idLewel at 0 this loads one terrain and sets idLewel to 1. No further
                // terrain loads from here until idLewel is 0 again.
                if(PozSrodek.x - 700 < Player.position.x && idLewel == 0)
                {
                    idLewel++;
                    WczytajTeren();
                }
        }
    }

    /// <summary>
    /// Speeds of exactly 300 or 500 match no band, so SpeeDPlayer keeps its previous value.
    /// </summary>
    void FixedUpdate()
    {
        if (Player != null)
        {
            Predkosc = Kulka.instance.Rig.velocity.magnitude;
            SmothGamoSp = Mathf.SmoothDamp(SmothGamoSp, Predkosc, ref VelTemp_, 0.8f);
            if (Predkosc < 300f)
            {
                SpeeDPlayer = 0.07f;
            }
            else if (Predkosc > 300f && Predkosc < 500f)
            {
                SpeeDPlayer = 0.04f;
            }
            else if (Predkosc > 500f)
            {
                SpeeDPlayer = 0.03f;
            }
               
        }
    }


    /// <summary>
    /// 0 means the boss-fight base has not been placed yet. WczytajStartBazy increments it, and
    /// EndBossFight clears it.
    /// </summary>
    public int BazaId;

    /// <summary>
    /// Levels 1–3 map to world 0, 4–6 to world 1 and 7–9 to world 2. Levels of 0 or below fall
    /// through to 0.
    /// </summary>
    public int KtorySwiat(int ktoryLewel)
    {
        int SwiatR = 0;
        if (ktoryLewel == 1)//0 0
        {
            SwiatR = 0;
        }
        else if (ktoryLewel == 2)//0 1
        {
            SwiatR = 0;
        }
        else if (ktoryLewel == 3)//0 2
        {
            SwiatR = 0;
        }
        else if (ktoryLewel == 4)// 1 0
        {
            SwiatR = 1;
        }
        else if (ktoryLewel == 5)// 1 1
        {
            SwiatR = 1;
        }
        else if (ktoryLewel == 6)// 1 2
        {
            SwiatR = 1;
        }
        else if (ktoryLewel == 7)// 2 0
        {
            SwiatR = 2;
        }
        else if (ktoryLewel == 8)// 2 1
        {
            SwiatR = 2;
        }
        else if (ktoryLewel == 9)// 2 2
        {
            SwiatR = 2;
        }
        else if (ktoryLewel >= 10)
        {
            float Temp = ktoryLewel;
            // IloscLeweliWSwiecie (3) is the levels per world, with a float division truncated
            // after % 4. Level 10 gives 9/3 = 3, level 12 gives 3.67 → 3, and level 13 gives 4 % 4
            // = 0, so worlds repeat every 12 levels.
            SwiatR = (int)((Temp - 1) / IloscLeweliWSwiecie % 4);
        }
        return SwiatR;
    }

    /// <summary>
    /// The world argument is ignored. The castle comes from (ktoryLewel - 1) % 12, so level 13
    /// reuses entry 0. A level of 0 gives index -1, and the list read throws.
    /// </summary>
    public string KtoryZamek(int ktoryLewel, int korySwiat)
    {
        int Temp = ((ktoryLewel - 1) % 12);
        return ZamkiNazwy[Temp];
    }

	public bool StartBoss = false;

    /// <summary>
    /// Ticks of 0.25 s of scaled time, counted by Co3Sekundy only while Podstrona is 7. For
    /// example, 40 ticks equal 10 s.
    /// </summary>
    public int TimeinGame;

    /// <summary>
    /// SpamPowerUp adds each power-up it spawns and spawns only while this list is empty, so its
    /// coroutines add one at a time.
    /// </summary>
    public List<PowerUp> PowerUpy;


    /// <summary>
    /// Each call loads one terrain scene additively, or starts the base prefab load during a boss
    /// fight. Outside tests, the tutorial scenes come first. Then come the drawn easy scenes, then
    /// the hard scenes cycled in order. The hard list is redrawn each time its index wraps to 0.
    /// </summary>
    void WczytajTeren()
    {
        if (!WczytajNowyZamek)
        {
            if (!BossFight)
            {
                if (!Testowanie)
                {
                    if (BylLewelTutorial)
                    {
                        // NaliczanieTerenow at 0 means a fresh run, so the easy set is redrawn for
                        // the current TempLewelExp.
                        if (NaliczanieTerenow == 0)
                        {
                            LosujZestawLatwy();
                        }
                        // After the easy names run out, NaliczanieTerenow keeps growing, so every
                        // later call takes the hard branch.
                        if (NaliczanieTerenow < WylosowaneLatwe.Count)
                        {
                            SceneManagetLoader(WylosowaneLatwe[NaliczanieTerenow]);
                            TerenyNazwaSceny.Add(WylosowaneLatwe[NaliczanieTerenow]);
                        }
                        else
                        {
                            if (NaliczanieTerenowTrud >= WylosowaneTrudne.Count)
                            {
                                NaliczanieTerenowTrud = 0;
                            }

                            if (NaliczanieTerenowTrud == 0)
                            {
                                LosujZestawTrudny();
                            }
                            SceneManagetLoader(WylosowaneTrudne[NaliczanieTerenowTrud]);
                            TerenyNazwaSceny.Add(WylosowaneTrudne[NaliczanieTerenowTrud]);
                            NaliczanieTerenowTrud++;
                        }
                        NaliczanieTerenow++;
                    }
                    else if (!BylLewelTutorial)
                    {
						// Guarded so that Tutor_L_id past the end loads nothing.
						if(Tutor_L_id < TutorialLewel.Length){
							SceneManagetLoader(TutorialLewel [Tutor_L_id]);
							TerenyNazwaSceny.Add (TutorialLewel [Tutor_L_id]);
						}
                        Tutor_L_id++;
                        if (Tutor_L_id >= (TutorialLewel.Length-1))
                        {
                            BylLewelTutorial = true;
                        }
                    }
                }
                if (Testowanie)
                {
                    if(Wylosowane > LewelStringi.Length-2){
                        Wylosowane = 0;
                    }
                    else{
                        Wylosowane++;
                    }
                    string NazwaSceny = LewelStringi[Wylosowane];
                    SceneManagetLoader(NazwaSceny);
                    TerenyNazwaSceny.Add(NazwaSceny);
                    NaliczanieTerenow++;
                }

            }
            else if (BossFight)
            {
                // The first call in a boss fight places the base prefab. Later calls cycle the
                // base-loop scenes of the next level's world. IdBazaLoop is incremented before
                // use, so with 3 entries the loads run 1, 2, 0, 1.
                if (BazaId == 0)
                {
                  StartCoroutine(WczytajStartBazy());
                }
                else
                {
                    // The loop index wraps to 0 after the last entry of the base-loop array of
                    // the coming level's world (TempLewelExp + 1), the array it indexes below.
                    if (IdBazaLoop >= (World_BazaLoopLista[KtorySwiat(TempLewelExp + 1)].Length - 1))
                    {
                        IdBazaLoop = 0;
                    }
                    else
                    {
                        IdBazaLoop++;
                    }
                    SceneManagetLoader(World_BazaLoopLista[KtorySwiat(TempLewelExp + 1)][IdBazaLoop]);
                    TerenyNazwaSceny.Add(World_BazaLoopLista[KtorySwiat(TempLewelExp + 1)][IdBazaLoop]);
                }
            }
        }

        if (WczytajNowyZamek)
        {
        }
    }

	/// <summary>
	/// Position in the current base-loop array. ResetowanieGry does not reset it.
	/// </summary>
	int IdBazaLoop = 0;


    /// <summary>
    /// Starts an additive asynchronous load, so the scene is not present when this returns.
    /// </summary>
    void SceneManagetLoader(string Nazwa)
    { 
        SceneManager.LoadSceneAsync(Nazwa, LoadSceneMode.Additive);
    }

    /// <summary>
    /// Loads the next level's castle prefab asynchronously, places it at PozKoniec and flags it as
    /// the boss-fight base. BazaId becomes nonzero only after the load finishes and the object is
    /// placed.
    /// </summary>
    IEnumerator WczytajStartBazy()
    {
        // KtoryZamek picks by TempLewelExp + 1 alone; the world argument passed here does not
        // affect the result.
        ResourceRequest TerenWait = Resources.LoadAsync("Prefab/" + instance.KtoryZamek(TempLewelExp + 1, instance.KtorySwiat(DataCR.instance.LevelExp+1)), typeof(GameObject));
        yield return TerenWait;
        GameObject TerenObj = TerenWait.asset as GameObject;



        GameObject TerenNew = Instantiate(TerenObj, PozKoniec, Quaternion.identity);
        Teren Skr = TerenNew.GetComponent<Teren>();
        Skr.Pierwszy = false;
        Skr.WykrBaza.gameObject.SetActive(true);
        Skr.BossFight = true;
        BazaId++;
    }

    /// <summary>
    /// The Teren fields are set on the loaded prefab asset before Instantiate, so the new instance
    /// copies the changed values.
    /// </summary>
    IEnumerator WczytajNowyOblZamek()
    {
        ResourceRequest TerenWait = Resources.LoadAsync("Prefab/" + instance.KtoryZamek(DataCR.instance.LevelExp, instance.KtorySwiat(DataCR.instance.LevelExp)), typeof(GameObject));
        yield return TerenWait;
        GameObject TerenObj = TerenWait.asset as GameObject;

        Teren Skr = TerenObj.GetComponent<Teren>();
        Skr.Pierwszy = false;
        Skr.WykrNL.gameObject.SetActive(true);
        Instantiate(TerenObj, PozKoniec, Quaternion.identity);
        WczytajNowyZamek = false;


    }



	/// <summary>
	/// Drops the oldest terrain: its object, its additively loaded scene and its Plany0 entry. All
	/// three lists lose index 0 together.
	/// </summary>
	public void UsunTeren(){
		Destroy(Tereny[0]);
		SceneManager.UnloadScene(TerenyNazwaSceny[0]);
		TerenyNazwaSceny.RemoveAt(0);
		Tereny.RemoveAt(0);

		Destroy(Plany0[0].gameObject);
		Plany0.RemoveAt(0);
	}

	public void UsunTerenyOpozz(){
		StartCoroutine(UsunTerenEE());
	}

	/// <summary>
	/// Waits for the end of the frame before removing the terrain.
	/// </summary>
	IEnumerator UsunTerenEE(){
		yield return new WaitForEndOfFrame();
		UsunTeren();
	}

	/// <summary>
	/// Unloads every recorded scene, then destroys each terrain and its Plany0 entry by the same
	/// index. Plany0 must hold at least as many entries as Tereny.
	/// </summary>
	public void UsunWszystkiTereny(){
		
		for(int i = TerenyNazwaSceny.Count, j = 0; j < i; j++){
			SceneManager.UnloadScene(TerenyNazwaSceny[j]);
		}

		for(int i = 0; i < Tereny.Count; i ++){
			 
			if(Tereny[i] != null){
				Destroy(Tereny[i]);
			}
            Destroy(Plany0[i].gameObject);


		}

        Tereny.Clear();
        Plany0.Clear();
		TerenyNazwaSceny.Clear();


	}

    /// <summary>
    /// For each sky, clears its spawned list, moves its end marker back to the start position and
    /// despawns everything from its named pool.
    /// </summary>
    public void UsunChmury()
    {
        for (int i = 0; i < Nieba.Length; i++)
        {

            Nieba[i].Zespamowane.Clear();

            Nieba[i].KoniecChmur.localPosition = Nieba[i].StartPoz;

            PathologicalGames.PoolManager.Pools[Nieba[i].PoolName].DespawnAll();
        }
    }


    public void UsunPlayera()
    {
        if (Player != null)
        {
        }
    }

    /// <summary>
    /// Marks the boss as started, slows time, shows the boss board, switches the music and sets the
    /// background colors for the next level and its world.
    /// </summary>
    public void StartBossF()
    { 
		
        StartBoss = true;
		SlowMotion (0.3f, 0.2f, 0.1f, 0.9f);
		
        TabliceSkr.StworzTablice(ObiektyManager.instance.Teksty[54], ObiektyManager.instance.Teksty[55], true);
        JestBossFight = true;
        AudioClip muzkaWgrze = Resources.Load("M/FleeingEnemy", typeof(AudioClip)) as AudioClip;
        AudioManager.instance.MusicSource.clip = muzkaWgrze;
        AudioManager.instance.MusicSource.Play();

        GradientBackground.instance.ZestawKolorow(TempLewelExp+1, instance.KtorySwiat(TempLewelExp+1));
    }

    /// <summary>
    /// Points the camera at the given position for a moment and records the finished level. It then
    /// advances TempLewelExp and clears TempPokonDyst and BazaId, so distance counting resumes and
    /// the next boss fight places a new base. With BossFight false, WczytajTeren goes back to the
    /// drawn sets.
    /// </summary>
    public void EndBossFight(Vector3 Pozycja)
    {
        CelKam.transform.position = Pozycja;
		StartCoroutine (PokazBossa ());
        BossFight = false;
		PlayerManager.instance.TempZdobyteLew.Add(TempLewelExp);
        ListZdobLewExp.Add(TempLewelExp);
        TempLewelExp++;
        TempPokonDyst = 0;
        BazaId = 0;
        WczytajNowyZamek = true;
        WczytajNowyZamek = false;
        SlowMotion(0.3f, 0.2f, 0.2f, 0.5f);
        JestBossFight = false;
        StartCoroutine(NextLewel());
    }

    /// <summary>
    /// Centers and zooms the camera on CelKam for 1 s of scaled time, then returns it to the player
    /// with the default damping.
    /// </summary>
    IEnumerator PokazBossa()
    {
		Camera_T.instance.wycentrujKAm = true;
		Camera_T.instance.target = CelKam.transform;
		Camera_T.instance.ZoomInG = 10;
		Camera_T.instance.dampTime = 0.4f;
		Camera_T.instance.SpeedXOffset = 0.01f;

		yield return new WaitForSeconds(1);
		Camera_T.instance.wycentrujKAm = false;
		Camera_T.instance.target = instance.Player.transform;
		Camera_T.instance.ZoomInG = 0;
		Camera_T.instance.SpeedXOffset = 0.8f;
		Camera_T.instance.dampTime = Camera_T.instance.SetdampTime;
    }

	public float NewPozX;

	public int NaliczanieTerenow;

	public int NaliczanieTerenowTrud = 0;

	public string[] RodzajeTenernow;

	public int idRodzajTerenu;

    /// <summary>
    /// Restores the level music and redraws the hard and easy sets for the new TempLewelExp.
    /// NaliczanieTerenowTrud goes back to 0 so hard scenes restart at the first entry. After 1 s it
    /// slows time, shows the level board and checks achievements.
    /// </summary>
    IEnumerator NextLewel()
    {
        StartBoss = false;

        AudioClip muzkaWgrze = Resources.Load("M/m3", typeof(AudioClip)) as AudioClip;
        AudioManager.instance.MusicSource.clip = muzkaWgrze;
        AudioManager.instance.MusicSource.Play();
        
        NaliczanieTerenowTrud = 0;
        if (NaliczanieTerenowTrud == 0)
        {
            LosujZestawTrudny();
        }
        LosujZestawLatwy();
        yield return new WaitForSeconds(1);
        SlowMotion(0.3f, 0.2f, 0.1f, 0.5f);
        TabliceSkr.StworzTablice(ObiektyManager.instance.Teksty[5]+ string.Empty + TempLewelExp.ToString(), string.Empty);
        instance.AchivSkr.CheckIfIsDone();
        
    }

	/// <summary>
	/// Spawns one copy of each petal prefab within ±2.3 of Poz. Integer Random.Range excludes its
	/// upper bound, so x speed is 0–149 and y speed is −10–219.
	/// </summary>
	public void SpamujPlatki(Vector3 Poz)
	{	//Platki
		for(int i = 0; i < Platki.Length; i++){
			
			Transform NowyPlatek = PoolManager.Pools["P"].Spawn(Platki[i], new Vector3(Poz.x + Random.Range(-2.3f,2.3f),Poz.y + Random.Range(-2.3f,2.3f), Poz.z), Quaternion.identity);
             
                NowyPlatek.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(0,150), Random.Range(-10,220));
		
		}
	}

    /// <summary>
    /// Each owned upgrade in slots 3–11 starts its own spawner. The slot value becomes the spawn
    /// power, and the first argument is the power-up kind, such as slot 4 giving kind 0.
    /// </summary>
    void SpamowaniePowerUpow()
    {
        if (DataCR.instance.UgradeItems[3] > 0)
        {
            StartCoroutine(SpamPowerUp(3, DataCR.instance.UgradeItems[3]));
        }
        if (DataCR.instance.UgradeItems[4] > 0)
        {
            StartCoroutine(SpamPowerUp(0, DataCR.instance.UgradeItems[4]));
        }
        if (DataCR.instance.UgradeItems[5] > 0)
        {
            StartCoroutine(SpamPowerUp(1, DataCR.instance.UgradeItems[5]));
        }
        if (DataCR.instance.UgradeItems[6] > 0)
        {
            StartCoroutine(SpamPowerUp(4, DataCR.instance.UgradeItems[6]));
        }
        if (DataCR.instance.UgradeItems[7] > 0)
        {
            StartCoroutine(SpamPowerUp(2, DataCR.instance.UgradeItems[7]));
        }
        if (DataCR.instance.UgradeItems[8] > 0)
        {
            StartCoroutine(SpamPowerUp(5, DataCR.instance.UgradeItems[8]));
        }
        if (DataCR.instance.UgradeItems[9] > 0)
        {
            StartCoroutine(SpamPowerUp(6, DataCR.instance.UgradeItems[9]));
        }
        if (DataCR.instance.UgradeItems[10] > 0)
        {
            StartCoroutine(SpamPowerUp(8, DataCR.instance.UgradeItems[10]));
        }
        if (DataCR.instance.UgradeItems[11] > 0)
        {
            StartCoroutine(SpamPowerUp(7, DataCR.instance.UgradeItems[11]));
        }
    }

    /// <summary>
    /// Spawns one power-up of this kind at the right edge of the view the first time TimeinGame
    /// passes a random 10–39 ticks (2.5–9.75 s). After that it spawns again each time Czas more
    /// ticks have passed and PowerUpy is empty. Higher Moc means shorter gaps: 1 gives 2000 ticks,
    /// 6 gives 50. Any other value gives 0.
    /// </summary>
    IEnumerator SpamPowerUp(int ktory, int Moc)
    {
        int IloeRazy = 0;
        int Czas = 0;
        switch (Moc)
        {
            case 1: Czas = 2000;
                break;
            case 2: Czas = 400;
                break;
            case 3: Czas = 300;
                break;
            case 4: Czas = 200;
                break;
            case 5: Czas = 150;
                break;
            case 6: Czas = 50;
                break;
        }
        // Integer arguments select the integer overload, so this is a whole number from 10 to 39.
        float RandomCzas = Random.Range(10, 40);
        while (IloeRazy == 0 && GameOn)
        {
            if (TimeinGame > RandomCzas && PowerUpy.Count == 0)
            {
                Transform PowerUpN = Resources.Load("Prefab/PowerUp", typeof(Transform)) as Transform;
                // Viewport (1, 0.5) is the middle of the right edge of the 2D camera.
                Vector3 ZawszePoza = instance.Kamera2d.ViewportToWorldPoint(new Vector3(1, 0.5f, 0f));
                Transform NowyPowerUpNowy = PathologicalGames.PoolManager.Pools["P"].Spawn(PowerUpN, new Vector3(ZawszePoza.x, (ZawszePoza.y), 0), Quaternion.identity);
                PowerUp PowerUpSkrip = NowyPowerUpNowy.gameObject.GetComponent<PowerUp>();
                PowerUpSkrip.Rodzaj = ktory;
                PowerUpy.Add(PowerUpSkrip);
                IloeRazy++;
            }
            yield return new WaitForSeconds(Random.Range(0.25f, 0.5f));
        }

        // The next spawn is measured from this moment. The count restarts only after a new spawn.
        int CzasTemp = TimeinGame + Czas;
        while (GameOn)
        {
            if (TimeinGame > CzasTemp && PowerUpy.Count == 0)
            {
                Transform PowerUpN = Resources.Load("Prefab/PowerUp", typeof(Transform)) as Transform;
                Vector3 ZawszePoza = instance.Kamera2d.ViewportToWorldPoint(new Vector3(1, 0.5f, 0f));
                Transform NowyPowerUpNowy = PathologicalGames.PoolManager.Pools["P"].Spawn(PowerUpN, new Vector3(ZawszePoza.x, (ZawszePoza.y), 0), Quaternion.identity);
                PowerUp PowerUpSkrip = NowyPowerUpNowy.gameObject.GetComponent<PowerUp>();
                PowerUpSkrip.Rodzaj = ktory;
                PowerUpy.Add(PowerUpSkrip);
                CzasTemp = TimeinGame + Czas;
            }
            yield return new WaitForSeconds(Random.Range(0.25f, 0.5f));
        }
    }

    /// <summary>
    /// Ticks every 0.25 s of scaled time while the run lasts. Example: Dystans 100 gives
    /// Przyspieszenie 12, and updates stop once the value reaches 500 at Dystans 4000.
    /// </summary>
    IEnumerator Co3Sekundy()
    {
        while (GameOn)
        {
            yield return new WaitForSeconds(0.25f);

            if (Player != null)
            {
				NewVel = Kulka.instance.Rig.velocity.x;
				int Pkt = (int)Dystans;

                if (Przyspieszenie < 500)
                {
                    Przyspieszenie = Pkt / 8;
                }
                if (intManagerSkr.Podstrona == 7)
                {
                    TimeinGame++;
                    // IleGram adds 0.25 per tick, so it holds seconds of scaled time spent on the
                    // game page.
                    IleGram += 0.25f;
                }
				OldVel = NewVel;
				
			}
			
        }
    }

    IEnumerator Co1Sekundy()
    {


        yield return new WaitForSeconds(1);
    }

  
    public void NalotMeteo()
    {

        if (GameOn)
        {
            StartCoroutine(NalotMetE());
        }

    }

    /// <summary>
    /// Drops 15 meteors from above the view (viewport y 1.2) with random gaps of 0.01–0.09 s. Their
    /// x starts at viewport 0.1 and steps by 0.1 up to 1.5, so the later ones start beyond the
    /// right edge. The camera zooms meanwhile and is restored 0.5 s after the last one.
    /// </summary>
    IEnumerator NalotMetE()
    {
        int Liczba = 15;
        float offset = 0;
        Camera_T.instance.ZoomInG = 10;
        Camera_T.instance.SpeedZoom = 0.1f;
        while (Liczba > 0)
        {
            Vector3 RogEkranu = instance.Kamera2d.ViewportToWorldPoint(new Vector3(0.1f + offset, 1.2f, 0));
            PathologicalGames.PoolManager.Pools["P"].Spawn(ObiektyManager.instance.Meteor, new Vector3(RogEkranu.x, RogEkranu.y, 0), Quaternion.identity);
            yield return new WaitForSeconds(Random.Range(0.01f, 0.09f));
            offset += 0.1f;
            Liczba--;
        }

        yield return new WaitForSeconds(0.5f);

        Camera_T.instance.SpeedZoom = Camera_T.instance.SpeedZoomSet;
        Camera_T.instance.ZoomInG = 0;
    }


    /// <summary>
    /// KoniezZyciaB makes repeated calls during one death do nothing. Odrodzenie and ResetowanieGry
    /// clear it.
    /// </summary>
    public void KoniecZycia()
    {
        if (!KoniezZyciaB && instance.intManagerSkr.Podstrona == 7)
        {
            KoniezZyciaB = true;
            PlayerSkr.KoniecZycia();
            StartCoroutine(KoniecOdliczanie());
        }
    }

public void WyjscieZGry()
    {
		if(Kulka.instance != null){
			Kulka.instance.WyjscieZgry();
		}
        WyjscieInterface();
    }

	/// <summary>
	/// Creates the ad revive button under AnchorCenter at local y 6890 and scale 0.1, then grows it
	/// to 1 with an elastic tween over 1.5. It also counts the revive offer and hides in-game
	/// buttons. StworzBtnRevieve below does the same for the plain button.
	/// </summary>
	void StworzRevievBtnAds(int Offsetx){
		

		GameObject PrefabPrzycisku = Resources.Load("Prefab/ReviveBtnForAds", typeof(GameObject)) as GameObject;
		IleByloOdzyw++;
		intManagerSkr.TurnOFFBinGame();
		ReviveBtnAd = Instantiate(PrefabPrzycisku);
		ReviveBtnAdSkr = ReviveBtnAd.GetComponent<ReviveBtn>();
		ReviveBtnAd.transform.parent = AnchorCenter.transform;
		ReviveBtnAd.transform.localPosition = new Vector3(Offsetx, (6890), 0);
		ReviveBtnAd.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		Go.defaultEaseType = GoEaseType.ElasticOut;
		tweenBtnAd = Go.to(ReviveBtnAd.transform, 1.5f,
			new GoTweenConfig().scale(new Vector3(1,1,1))
			
			);
	}

	void StworzBtnRevieve(int offsetX){
		GameObject PrefabPrzycisku = Resources.Load("Prefab/ReviveBtn", typeof(GameObject)) as GameObject;
		IleByloOdzyw++;
		intManagerSkr.TurnOFFBinGame();
		ReviveBtn = Instantiate(PrefabPrzycisku);
		ReviveBtnSkr = ReviveBtn.GetComponent<ReviveBtn>();
		ReviveBtn.transform.parent = AnchorCenter.transform;
		ReviveBtn.transform.localPosition = new Vector3(0 + offsetX, (6890), 0);
		ReviveBtn.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		Go.defaultEaseType = GoEaseType.ElasticOut;
		tweenBtn = Go.to(ReviveBtn.transform, 1.5f,
			new GoTweenConfig().scale(new Vector3(1,1,1))

			);
	}

    /// <summary>
    /// On Android, without a revive already granted, the first death shows revive buttons and waits
    /// 30 ticks of 0.1 s with a shrinking fill, ending early if OdrodzilSie is set. Later deaths
    /// create no buttons but still wait the same countdown. The buttons are then removed, and on
    /// the game page the run either revives or ends.
    /// </summary>
    IEnumerator KoniecOdliczanie()
    {
		if (!instance.Androidd) {
			yield return new WaitForSeconds(2.5f);
		}
		else if (instance.Androidd && !PlayerManager.instance.Odrodzenie)
        {
            licznikR = 30;
            if (IleByloOdzyw == 0)
            {		
                bool CzyWczytujReviveBtnAds = false;

                if (Advertisement.IsReady("rewardedVideoZone"))
                {
                    // Even IleRazyEnd values offer the Advertisement rewarded video; odd values
                    // ask the Android helper for its rewarded ad. Example: 4 takes the first path
                    // and 5 the second.
                    if (DataCR.instance.IleRazyEnd % 2 == 0)
                    {
                        if (!DataCR.instance.RemoveAdds)
                        {
                            CzyWczytujReviveBtnAds = true;
							AdmobRewards = false;
							// With an ad option, the two buttons sit at local x +5000 and −5000.
							// Without one, a single button is placed at 0.
							StworzRevievBtnAds(5000);
                            yield return new WaitForSeconds(0.2f);
                            StworzBtnRevieve(-5000);
                        }
                    }
                    else
                    {
                        if (!DataCR.instance.RemoveAdds)
                        {
                            if (!Android.instance.CzyJestReardAds())
                            {
                                Android.instance.AskeForRewardAds();
                            }
                            Debug.Log("CzyJestReardAdsADMOB" + Android.instance.CzyJestReardAds());
                            if (Android.instance.CzyJestReardAds())
                            {
                                CzyWczytujReviveBtnAds = true;
								AdmobRewards = true;
								StworzRevievBtnAds(5000);
                                yield return new WaitForSeconds(0.2f);
                                StworzBtnRevieve(-5000);
                            }
                        }
                    }
                }


                if (CzyWczytujReviveBtnAds == false)
                {
                    StworzBtnRevieve(0);
                }
            }
            else
            {
                licznikR = 30;
            }

            // The fill shows the fraction left: licznikR 15 of 30 gives 0.5.
            float TempLicznik = licznikR;
            while( licznikR > 0 && !OdrodzilSie){
                  
                if (ReviveBtnSkr != null)
                {
                    ReviveBtnSkr.prel.fillAmount = licznikR / TempLicznik;
                }


                if (ReviveBtnAdSkr != null)
                {
                    ReviveBtnAdSkr.prel.fillAmount = licznikR / TempLicznik;
                }
                // In-game buttons stay hidden for as long as the countdown runs.
                if (intManagerSkr.ButtonPauza.gameObject.activeSelf)
                {
                    intManagerSkr.TurnOFFBinGame();
                }
				yield return new WaitForSeconds(0.1f);
				Debug.Log("inWhile");
				licznikR -= 1;
            }

            if (ReviveBtn != null)
            {
                tweenBtn.destroy();
                Go.removeTween(tweenBtn);
                Go.killAllTweensWithTarget(ReviveBtn.transform);
                Destroy(ReviveBtn.gameObject);
            }

            if (ReviveBtnAd != null)
            {
                tweenBtnAd.destroy();
                Go.removeTween(tweenBtnAd);
                Go.killAllTweensWithTarget(ReviveBtnAd.transform);
                Destroy(ReviveBtnAd.gameObject);
            }
            
            // A revive chosen during the countdown becomes PlayerManager's Odrodzenie flag, which
            // the check below consumes.
            if(OdrodzilSie)
            { 
                PlayerManager.instance.Odrodzenie = true;
                OdrodzilSie = false;
                intManagerSkr.TurnOnBinGame();   
            }
        }

        // Odrodzenie is cleared before the revive starts. If it was already true when this
        // coroutine began, the Android branch is skipped and the revive starts at once.
        if (instance.intManagerSkr.Podstrona == 7)
        {
            if (PlayerManager.instance.Odrodzenie)
            {
                PlayerManager.instance.Odrodzenie = false;
                StartCoroutine(Odrodzenie());
            }
            else if (!PlayerManager.instance.Odrodzenie)
            {
                WyjscieInterface();
            }
        }
    }

	/// <summary>
	/// True when the ad revive button came from the Android helper path, false for the
	/// Advertisement path.
	/// </summary>
	public bool AdmobRewards = false;

       /// <summary>
       /// Revive countdown in ticks of 0.1 s, started at 30.
       /// </summary>
       public int licznikR = 0;

    /// <summary>
    /// Clears tweens under DoSakowania and moves the camera to an empty object 100 units above it.
    /// After 0.5 s it spawns a new player there from the SinglePlayer prefab with full life and its
    /// collider off. It then fires bomb, particle, lightning and slow-motion effects, and after
    /// about 0.6 more seconds gives back control, zoom and collisions.
    /// </summary>
    IEnumerator Odrodzenie()
    {
        Debug.Log("Odradzanie0");
        Camera_T.instance.ResetCam();
        Camera_T.instance.wycentruj = true;
       
            Camera_T.instance.ZoomInG = 30;
            

			// Tweens on DoSakowania and on every child transform are killed before the revive
			// effects start.
			Go.killAllTweensWithTarget(instance.DoSakowania.transform);

			Transform[] WdoSkasowania = DoSakowania.GetComponentsInChildren<Transform>();

			foreach(Transform Obiekt in WdoSkasowania){
				Go.killAllTweensWithTarget(Obiekt);
			}

			GameObject EmptyNew = new GameObject();
			EmptyNew.transform.position = new Vector3(instance.DoSakowania.transform.position.x, instance.DoSakowania.transform.position.y + 100, instance.DoSakowania.transform.position.z);
			EmptyNew.transform.parent = instance.DoSakowania.transform;
			Camera_T.instance.target = EmptyNew.transform;

        Debug.Log("Odradzanie0_1");
        Debug.Log("Odradzanie0_1_");
			
			yield return new WaitForSeconds(0.5f);

        Debug.Log("Odradzanie1");
			Camera_T.instance.Shake(0.2f, 6);
			GameObject Kulka_2Obj = instance.SinglePlayer.gameObject;
			// The new player replaces Player and PlayerSkr, so code reading instance.Player
			// follows it from here on.
			GameObject newSmok = Instantiate(Kulka_2Obj,Camera_T.instance.target.transform.position, Quaternion.identity);
			Camera_T.instance.target = newSmok.transform;
			instance.Player = newSmok.transform;
			instance.PlayerSkr = newSmok.gameObject.GetComponent<Kulka>();
			PlayerManager.instance.Life = PlayerManager.instance.StartLife;
            KoniezZyciaB = false;
			newSmok.GetComponent<Collider2D>().enabled = false;
			instance.PlayerSkr.Anim.Play("revive", 0, 0);

			newSmok.GetComponent<Rigidbody2D>().velocity = new Vector3(150, 150);
			instance.PlayerSkr.Atak = true;
			// Set just before each bomb spawn: 1 and 250 before the nuke, then 1 and 600 before
			// the freeze bomb.
			instance.BTime = 1;
			instance.BSkala = 250;
			PoolManager.Pools["P"].Spawn(ObiektyManager.instance.Partikle_puff,Camera_T.instance.target.transform.position, Quaternion.identity);
			PoolManager.Pools["P"].Spawn(ObiektyManager.instance.BombaNuke,Camera_T.instance.target.transform.position, Quaternion.identity);
			Camera_T.instance.Hit(1.1f, 0, -70);
			instance.SizePlamka = 70;
			PoolManager.Pools["P"].Spawn(ObiektyManager.instance.Plamka,
				new Vector3(Camera_T.instance.target.transform.position.x, Camera_T.instance.target.transform.position.y, -20),
					Quaternion.identity);

			instance.PartKol = Color.yellow;
			instance.PartSize = 250;
			PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, Camera_T.instance.target.transform.position, Quaternion.identity);

			yield return null;

			Transform BombaFroz = Resources.Load("Prefab/BombaFroz", typeof(Transform)) as Transform;
			instance.BTime = 1;
			instance.BSkala = 600;

			PoolManager.Pools["P"].Spawn(BombaFroz, Camera_T.instance.target.transform.position, Quaternion.identity);
			AudioManager.instance.Audio3FromString("Piorun", 1, 1);
			GameObject Blyskawica = Resources.Load("Prefab/Blyskawica", typeof(GameObject)) as GameObject;
			GameObject BlyskObj = Instantiate(Blyskawica, Camera_T.instance.target.transform.position, Quaternion.identity);
			BlyskObj.transform.parent = instance.DoSakowania.transform;
			// The lightning object is parented under DoSakowania and destroyed after 6 s.
			Destroy (BlyskObj, 6);
        Debug.Log("Odradzanie2");
			yield return new WaitForSeconds(0.3f);
			// Slows to 0.4 over 0.1, holds for 0.0001 and returns to 1 over 0.6.
			instance.SlowMotion(0.4f, 0.1f, 0.0001f, 0.6f);
			AudioManager.instance.Audio4FromString("Churek", 1, 1);
			yield return new WaitForSeconds(0.3f);
			   
			instance.PlayerSkr.Atak = false;
			Camera_T.instance.wycentruj = false;
			Camera_T.instance.ZoomInG = 0;
			newSmok.GetComponent<Collider2D>().enabled = true;
			   
        Debug.Log("Odradzanie3");
    }

    /// <summary>
    /// Ends the run: clearing GameOn stops the SpamPowerUp and Co3Sekundy loops. It saves the
    /// distance, resets the game timer, hides the oxygen bar, sets the page to 6 and raises
    /// StartGry(false).
    /// </summary>
    void WyjscieInterface()
    {
        GameOn = false;
        PlayerManager.instance.Distance = (int)Dystans;
        TimeinGame = 0;
        PrelTlen.gameObject.SetActive(false);
        intManagerSkr.Podstrona = 6;
        if (StartGry != null)
        {
            StartGry(false);
        }
    }

    /// <summary>
    /// Run statistics. ResetowanieGry sets these to zero at the start of each run.
    /// </summary>
    [HideInInspector]
	public int IloscZamrozonych;
    [HideInInspector]
	public int IleStatkow = 0;
    [HideInInspector]
	public int IleMegaBossow;
    [HideInInspector]
	public int IlePrefectJump;
    [HideInInspector]
	public float IleGram;
    [HideInInspector]
	public int ileOwiec;
    [HideInInspector]
	public int IleMegaBosPokNajlMiecz;
    [HideInInspector]
	public int IleDomRozLatajacym;
	[HideInInspector]
	public bool OdrodzilSie = false;
	[HideInInspector] 
	public int IleByloOdzyw = 0;

	/// <summary>
	/// Guards KoniecZycia against handling the same death twice.
	/// </summary>
	private bool KoniezZyciaB;

	/// <summary>
	/// The revive buttons, their scripts and their grow tweens are kept so KoniecOdliczanie can
	/// update the fill and then remove them.
	/// </summary>
	public GameObject ReviveBtn;
	public ReviveBtn ReviveBtnSkr;
	public GameObject ReviveBtnAd;
	public ReviveBtn ReviveBtnAdSkr;
	private GoTween tweenBtn;
	private GoTween tweenBtnAd;






    public delegate void StartGryE(bool GameOn);

    /// <summary>
    /// Static, so subscribers belong to the class rather than this object. It is checked for null
    /// before each raise, since an event with no subscribers is null.
    /// </summary>
    public static event StartGryE StartGry;
}
