/*
 * Runs the end-of-run screen. Start pins the two origin objects to Master's screen anchors and
 * spawns the animated character. Play and Exit slide the button pair in and out. Naliczaj starts
 * the main sequence: it checks achievements, commits the run's results to DataCR and grows the
 * panels in, then counts up the coins and after that the distance. The counting is done by Go
 * tweens that drive the int properties CoinCount and DystansCount by name. The DystansCount setter
 * fills the progress sprite and can start a level-up or boss-loss effect, which pauses and later
 * resumes TwenDyst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class End : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it holds whichever End ran Start last.
    /// </summary>
    public static End instance;
    public Transform Btn2Duble;
	public Transform OrginRight;
	public Transform OrginLeft;
	public Transform Flaga_R;
	public Transform Flaga_L;
	public Transform Btn_R;
	public Transform Btn_L;
	public Transform Srodek;
	/// <summary>
	/// Four slots, allocated lazily by KAsujTweeny; Play and Exit use only slots 0 and 1.
	/// </summary>
	GoTween[] Tweens;
	public UILabel CoinLabel;
	public UILabel DystanceLabel;
	public UILabel RecordDystOpis;
	public UILabel CoinRecLabel;
	public UILabel RecordCoinOpis;
	public UILabel DystRecLabel;
	public Transform NaliczanieObj;
	public Transform WKolkoObj;
	public Transform ZBokuObj;
	public Transform Obracacz;
	public Transform Obracacz2;
	public Transform KoronaStart;
	public Transform KoronaEnd;
	public Transform KoronaRot;
	public UISprite Korona;
	public ParticleSystem KoronaPart;

	public int TempDystansPokonany;
	public UISprite Prel;
	public UISprite PrelTlo;
	/// <summary>
	/// LevelExp as it was before this run. It is incremented once per level-up effect and indexes
	/// JakiDystansSetup for the bar's current level.
	/// </summary>
	public float LevelExpTemp;
	/// <summary>
	/// Total coins before this run; CoinCount adds the counted value to it for TotalCoinLabel.
	/// </summary>
	public float TotalCoinTemp;
	/// <summary>
	/// Distance already used up by levels completed during the count. The DystansCount setter
	/// subtracts it so the bar restarts at each level.
	/// </summary>
	public float TempDystPokonany;
	/// <summary>
	/// Number of ListZdobLewExp entries whose level-up effect has played, used as the index of the
	/// next entry to match.
	/// </summary>
	public int IleZdoytLew;

	public Transform KontPrinc;
	public Animator AnimP;

	private void Start () {
		NaliczanieObj.gameObject.SetActive (false);
		instance = this;

		// Parenting under the anchors and zeroing localPosition keeps the origins fixed to the
		// screen edges.
		OrginRight.transform.parent = Master.instance.AnchorRight.transform;
		OrginLeft.transform.parent = Master.instance.AnchorLeft.transform;
		OrginRight.transform.localPosition = new Vector3 (0, 0, 0);
		OrginLeft.transform.localPosition = new Vector3 (0, 0, 0);

		StworzPrinc ();
	}


	/// <summary>
	/// GetComponentsInChildren includes the root transform, so the whole spawned hierarchy, root
	/// included, is moved to layer 4.
	/// </summary>
	void StworzPrinc(){
		Transform TObj = Resources.Load("Prefab/PrincesAnim", typeof(Transform)) as Transform;
		GameObject PrincesObj = GameObject.Instantiate (TObj.gameObject);
		AnimP = PrincesObj.GetComponent<Animator> ();
		AnimP.Play ("Stoi2", 0, 0);
		AnimP.transform.parent = KontPrinc.transform;
		AnimP.transform.localPosition = new Vector3(0,0,0);
		Transform[] KidsT = AnimP.gameObject.transform.GetComponentsInChildren<Transform> ();
		foreach (Transform klocek in KidsT) {
			klocek.gameObject.layer = 4;
		}
	}

	/// <summary>
	/// Plays a one-shot state, then cross-fades back to the idle "Stoi2" over 0.1 s; Zlosci does
	/// the same after 3 s.
	/// </summary>
	IEnumerator CieszySie(){
		AnimP.Play ("happy", 0, 0);
		yield return new WaitForSeconds (3.5f);
		AnimP.CrossFade ("Stoi2", 0.1f);
	}
	IEnumerator Zlosci(){
		AnimP.Play ("Angrry", 0, 0);
		yield return new WaitForSeconds (3f);
		AnimP.CrossFade ("Stoi2", 0.1f);
	}

	public void Play(){
		KAsujTweeny ();
		// defaultEaseType is global to Go, so it is set again before every Go.to in this class.
		Go.defaultEaseType = GoEaseType.QuadOut;		
		// Buttons return to local zero over 0.25 s after a 0.3 s delay.
		Tweens[0] = Go.to (Btn_R, .25f, new GoTweenConfig().localPosition(new Vector3(0,0,0),false).setDelay(0.3f));
		Go.defaultEaseType = GoEaseType.QuadOut;		
		Tweens[1] = Go.to (Btn_L, .25f, new GoTweenConfig().localPosition(new Vector3(0,0,0),false).setDelay(0.3f));
	}
	public void Exit(){
		KAsujTweeny ();
		Go.defaultEaseType = GoEaseType.QuadOut;		
		// Exit moves the buttons 400 units outward, right and left, in 0.15 s with no delay.
		Tweens[0] = Go.to (Btn_R, .15f, new GoTweenConfig().localPosition(new Vector3(400,0,0),false));
		Go.defaultEaseType = GoEaseType.QuadOut;		
		Tweens[1] = Go.to (Btn_L, .15f, new GoTweenConfig().localPosition(new Vector3(-400,0,0),false));
	}

	void KAsujTweeny(){
		//to kod skasuje istniejące tweeny i to bez problemów jak tweenów nie ma wcale.
		if (Tweens == null) {
			// Lazy allocation is what lets Play and Exit write slots 0 and 1 on their first call.
			Tweens = new GoTween[4];
		}
		foreach (GoTween Tweenik in Tweens) {
			if (Tweenik != null) {
				Tweenik.destroy ();
			}
			Go.removeTween (Tweenik);
		}
	}

	public void Kasuj(){//Kasuje flagi konca gry
		// The origins were reparented away in Start, so they are not children of this object and
		// need their own Destroy.
		Destroy (OrginRight.gameObject);
		Destroy (OrginLeft.gameObject);
	}

	public void Naliczaj(){
		StartCoroutine (NaliczanieE ());
	}

	/// <summary>
	/// Yields one frame first. WlaczNaliczanie is started without being awaited, so its panel
	/// animation runs alongside the coin count, and distance counting starts only after the coin
	/// wait ends.
	/// </summary>
	IEnumerator NaliczanieE(){
		yield return null;
		Master.instance.AchivSkr.CheckIfIsDone ();
		SetupPrel ();
		StartCoroutine (WlaczNaliczanie());
		yield return StartCoroutine (NaliczanieMonet ());
		yield return StartCoroutine (NaliczanieDystansu ());
		yield return new WaitForSeconds (1f);

		if (Prime31.PlayGameServices.isSignedIn ()) {
			DataCR.instance.SendDataToCloud ();
		}

		yield return new WaitForSeconds (1f);

		// The review prompt shows at most once: AskReview is set and saved right after, and only
		// when LevelExp is 4 or more.
		if (!DataCR.instance.AskReview && DataCR.instance.LevelExp >= 4) {
			Prime31.EtceteraAndroid.resetAskForReview ();
			Prime31.EtceteraAndroid.askForReviewNow (ObiektyManager.instance.Teksty[137],ObiektyManager.instance.Teksty[138], false);
			DataCR.instance.AskReview = true;
			DataCR.instance.SaveZmienne ();
		}		

	}

	void SetupPrel(){
		// Copies the player's covered distance before counting starts.
		TempDystansPokonany = PlayerManager.instance.DystPokonany;
	}
	/// <summary>
	/// Returns the panel to its hidden state at 0.01 scale, the size that WlaczNaliczanie's tweens
	/// grow to 1.
	/// </summary>
	void NaliczanieSetup(){
		NaliczanieObj.gameObject.SetActive (false);
		PrelTlo.transform.localScale = new Vector3 (0.01f,0.01f,0.01f);
		WKolkoObj.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
		ZBokuObj.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
	}
	IEnumerator WlaczNaliczanie(){//Ta funkcja startuje na początku Natezienia Bilansu w endGotv, tylko przygotowuje wszystko do naliczania(ustawia wielkości itp)
		CoinLabel.text = "0";
		DystanceLabel.text = "0";
		TempDystPokonany = 0;
		IleZdoytLew = 0;

		DystRecLabel.text = DataCR.instance.DistanceRecord.ToString ();
		CoinRecLabel.text = DataCR.instance.CoinsRecord.ToString ();

		PlayerManager.instance.LewelExpLabel.text = DataCR.instance.LevelExp.ToString ();
		CoinRecLabel.text = DataCR.instance.CoinsRecord.ToString ();

		// Snapshot taken before LevelExp and TotalCoin are overwritten, so the bar and total label
		// animate from the old values.
		LevelExpTemp = DataCR.instance.LevelExp;
		TotalCoinTemp = DataCR.instance.TotalCoin;

		// A TempLewelExp of 0 leaves LevelExp unchanged.
		if (Master.instance.TempLewelExp != 0) {
			DataCR.instance.LevelExp = Master.instance.TempLewelExp;
		}
		// Totals are increased at once. The labels catch up visually through the CoinCount setter.
		DataCR.instance.TotalCoin += PlayerManager.instance.CoinCollected;
		DataCR.instance.ExtToalCoin+= PlayerManager.instance.CoinCollected;
		PlayerManager.instance.TotalCoinLabel.text = TotalCoinTemp.ToString ();

		// The level distances cancel out: bonus + sum equals (int)Dystans. For Dystans 750 and sum
		// 500, bonus is 250 and MaxWynik is 750. Here the value is written whether or not it is
		// larger.
		if (Master.instance.ListZdobLewExp.Count > 0) {
			int DystSumaWTescieDl = 0;
			for (int i = 0; i < Master.instance.ListZdobLewExp.Count; i++) {
				DystSumaWTescieDl += PlayerManager.instance.JakiDystansSetup (Master.instance.ListZdobLewExp [i]);
			}
			int bonus = (int)Master.instance.Dystans - DystSumaWTescieDl;
			int MaxWynik = bonus + DystSumaWTescieDl;
			DataCR.instance.DistanceAchiveded = MaxWynik;
		} else {
			// Adds the distances of levels 0 to TempLewelExp-1 to Dystans and only ever raises the
			// stored value. For TempLewelExp 2 with levels of 100 and 200 and Dystans 50, the
			// result is 350.
			int DystSumaWTescieDl = 0;
			for (int i = 0; i < Master.instance.TempLewelExp; i++) {
				DystSumaWTescieDl += PlayerManager.instance.JakiDystansSetup (i);
			}
			int MaxWynik = (int)Master.instance.Dystans + DystSumaWTescieDl;
			if (MaxWynik > DataCR.instance.DistanceAchiveded) {
				DataCR.instance.DistanceAchiveded = MaxWynik;
			}
		}

		// This counter is saved here, and NaKoniecMonect shows the doubling button on multiples of
		// 3.
		DataCR.instance.IleRazyEnd++;
		DataCR.instance.SaveZmienne ();
		Android.instance.PublikujWyniki ();

		// The panel is activated, then one frame passes before the scale tweens begin.
		NaliczanieObj.gameObject.SetActive (true);
		yield return null;		

		// Three ElasticOut scale-ups, staggered by 0.1 s.
		Go.defaultEaseType = GoEaseType.ElasticOut;
		Go.to (PrelTlo.transform, 0.95f, new GoTweenConfig ().scale(new Vector3 (1f, 1f, 1f),false));
		yield return new WaitForSeconds (0.1f);		

		Go.defaultEaseType = GoEaseType.ElasticOut;
		Go.to (WKolkoObj.transform, 0.95f, new GoTweenConfig ().scale(new Vector3 (1f, 1f, 1f),false));
		yield return new WaitForSeconds (0.1f);		

		Go.defaultEaseType = GoEaseType.ElasticOut;
		Go.to (ZBokuObj.transform, 0.95f, new GoTweenConfig ().scale(new Vector3 (1f, 1f, 1f),false));
		yield return new WaitForSeconds (.2f);		

	}//KONIEC
	int DystansCountT;
	/// <summary>
	/// Set each frame by TwenDyst through the string "DystansCount", so renaming this property
	/// breaks the count.
	/// </summary>
	public int DystansCount{
		get {
			return DystansCountT;
		}
		set { 
			if (DystansCountT != value) {
				// This gives the fraction of the current level covered so far. With
				// TempDystPokonany 300, a level distance of 200 and a value of 480, it is 180/200
				// = 0.9.
				PrelDyst = (value - TempDystPokonany) / PlayerManager.instance.JakiDystansSetup ((int)LevelExpTemp);
				DystanceLabel.text = value.ToString();
				// The level-up effect runs only when the next unconsumed list entry equals the
				// level being filled.
				if (PrelDyst >= 0.99f && Master.instance.ListZdobLewExp != null && Master.instance.ListZdobLewExp.Count > IleZdoytLew && Master.instance.ListZdobLewExp[IleZdoytLew] == LevelExpTemp){
					StartCoroutine (EfektNewLewelExp());
				}
				else if (PrelDyst >= 0.99f && Master.instance.ListZdobLewExp != null && Master.instance.ListZdobLewExp.Count == IleZdoytLew &&  Master.instance.JestBossFight){
					StartCoroutine (EfektGdyPrzegralZBoss());
				}

				// Without a boss fight, the bar is held at 0.86 once all listed levels are
				// consumed.
				if (PrelDyst >= 0.86f && Master.instance.ListZdobLewExp != null && Master.instance.ListZdobLewExp.Count == IleZdoytLew &&  Master.instance.JestBossFight == false){
					PrelDyst = 0.86f;//Efekt, że walka z bossem jednak nie następuje
				}
			}
			// The value is stored even when unchanged, but labels and effects react only to
			// changes.
			DystansCountT = value;
		}
	}


	float PrelDystT;//CASH
	/// <summary>
	/// Writes to the sprite only on change. The level-up effect drains Prel.fillAmount directly and
	/// then sets PrelDyst = 0 to bring this cache back in line.
	/// </summary>
	public float PrelDyst{
		get { 
			return PrelDystT;
		}
		set { 
			if (PrelDystT != value) {
				Prel.fillAmount = value;
			}
			PrelDystT = value;
		}
	}

	/// <summary>
	/// Leaves TwenDyst paused, so its onComplete does not run; this coroutine calls NaKoniecDyst
	/// itself. The bar drains at 4 per second, about 0.25 s from full.
	/// </summary>
	IEnumerator EfektGdyPrzegralZBoss(){
		TwenDyst.pause ();
		NaliczanieObj.GetComponent<AudioSource> ().Stop ();

		AudioManager.instance.Audio1FromString ("hit", 1f, 1f);
		// The particle colour and size are set on Master just before each Spawn, as every spawn in
		// this class does.
		Master.instance.PartKol = Color.red;
		Master.instance.PartSize = 20;
		PoolManager.Pools["P"].Spawn (ObiektyManager.instance.PartDSmal, KoronaEnd.position, Quaternion.identity);
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.to ( Master.instance.intManagerSkr.InTower.transform, 1f, new GoTweenConfig().scale(new Vector3 (1.2f, 1.2f, 1.2f),false));
		yield return new WaitForSeconds (.5f);

		AudioManager.instance.Audio1FromString ("powerOff", 1f, 1f);
		while (Prel.fillAmount > 0.01f) {
			Prel.fillAmount = Prel.fillAmount - (4 * Time.deltaTime);
			KoronaRot.eulerAngles = new Vector3 (0,0,0);						
			yield return null;
		}
		StartCoroutine (Zlosci());
		NaKoniecDyst ();
	}

	IEnumerator EfektNewLewelExp(){
		TwenDyst.pause ();
		NaliczanieObj.GetComponent<AudioSource> ().Stop ();
		// Must run before LevelExpTemp++ so it adds the distance of the level just finished. With
		// a level of 200 and 300 already used, it becomes 500.
		TempDystPokonany = TempDystPokonany + PlayerManager.instance.JakiDystansSetup ((int)LevelExpTemp);
		// Moving the index on stops the same list entry from starting the effect again.
		IleZdoytLew++;

		KoronaEnd.gameObject.SetActive (false);
		KoronaEnd.localPosition = new Vector3 (225, -100, 0);
		KoronaEnd.localScale = new Vector3 (0, 0, 0);

		Obracacz.transform.localEulerAngles = new Vector3 (0, 0, -179);
		Obracacz2.transform.localEulerAngles = new Vector3 (0, 0, -179);
		Obracacz.gameObject.SetActive (true);
		KoronaRot.gameObject.SetActive (true);
		KoronaRot.eulerAngles = new Vector3 (0,0,0);

		Go.defaultEaseType = GoEaseType.BackIn;
		Go.to (KoronaRot, 1f, new GoTweenConfig ().scale(new Vector3 (2f,2f,2f),false));

		AudioManager.instance.Audio1FromString ("Zarowka", 1.2f, 1f);
		Master.instance.PartKol = Color.yellow;
		Master.instance.PartSize = 20;
		PoolManager.Pools["P"].Spawn (ObiektyManager.instance.PartDSmal, KoronaRot.position, Quaternion.identity);
		yield return new WaitForSeconds (.1f);

		AudioManager.instance.Audio2FromString ("Nakrec", 1f, 1f);
		Go.defaultEaseType = GoEaseType.QuadIn;
		Go.to (KoronaStart, .25f, new GoTweenConfig ().scale(new Vector3 (0f,0f,0f),false).localPosition (new Vector3(-224.4f, -80f, 0), false));
		KoronaEnd.gameObject.SetActive (true);
		Go.defaultEaseType = GoEaseType.QuadIn;
		Go.to (KoronaEnd, .5f, new GoTweenConfig ().scale(new Vector3 (0.6942351f,0.6942351f,0.6942351f),false).localPosition (new Vector3(225f, -10f, 0), false));
		Go.defaultEaseType = GoEaseType.Linear;
		Go.to (Obracacz, .5f, new GoTweenConfig ().localRotation(new Vector3 (0,0,0), false));
		Go.defaultEaseType = GoEaseType.Linear;
		Go.to (Obracacz2, .5f, new GoTweenConfig ().localRotation(new Vector3 (0,0,0), false));

		// The bar is forced full, then drains at 2 per second, about 0.5 s.
		Prel.fillAmount = 1f;		
		while (Prel.fillAmount > 0.01f) {
			Prel.fillAmount = Prel.fillAmount - (2 * Time.deltaTime);
			KoronaRot.eulerAngles = new Vector3 (0,0,0);						
			yield return null;
		}
		PrelDyst = 0;
		KoronaRot.gameObject.SetActive (false);
		KoronaStart.transform.localScale = new Vector3 (0.6942364f,0.6942364f,0.6942364f);
		KoronaStart.transform.localPosition = new Vector3 (-224.4f, -10f, 0);
		KoronaPart.Play ();
		KoronaEnd.gameObject.SetActive (true);

		Go.defaultEaseType = GoEaseType.BackIn;
		Go.to (KoronaStart, .5f, new GoTweenConfig ().scale(new Vector3 (2f,2f,2f),false));

		AudioManager.instance.Audio1FromString ("Zarowka", 1.4f, 1f);
		Master.instance.PartKol = Color.yellow;
		Master.instance.PartSize = 20;
		PoolManager.Pools["P"].Spawn (ObiektyManager.instance.PartDSmal, KoronaStart.position, Quaternion.identity);
		yield return new WaitForSeconds (.25f);

		Korona.transform.position = KoronaStart.position;
		Korona.gameObject.SetActive (true);
		Korona.enabled = true;

		// The flag's position is taken to screen pixels, divided by the screen size to get
		// viewport coordinates, and converted back to a world point with the same camera.
		Vector3 PozFlagPoint = Master.instance.KameraGui.WorldToScreenPoint (PlayerManager.instance.FlagaObj.position);
		PozFlagPoint = new Vector3 (PozFlagPoint.x / Screen.width, PozFlagPoint.y / Screen.height, 0);
		Vector3 PozFlagi = Master.instance.KameraGui.ViewportToWorldPoint (PozFlagPoint);		
		Go.defaultEaseType = GoEaseType.Linear;
		Go.to (Korona.transform,.25f,new GoTweenConfig().position(PozFlagi,false));
		yield return new WaitForSeconds (.25f);
		StartCoroutine (CieszySie ());
		KoronaPart.Stop ();
		Korona.enabled = false;

		// Incremented only now, so DystansCount uses the next level's distance once the tween
		// resumes.
		LevelExpTemp ++;
		PlayerManager.instance.LewelExpLabel.text = LevelExpTemp.ToString ();
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.to (PlayerManager.instance.FlagaObj, .5f, new GoTweenConfig ().scale(new Vector3 (2f,2f,2f),false));

		AudioManager.instance.Audio1FromString ("Bonus_", 1f, 1f);
		Transform Gwaizdki1 = Resources.Load("Prefab/StPartGuiSmall", typeof(Transform)) as Transform;		
		PoolManager.Pools["P"].Spawn(Gwaizdki1, PlayerManager.instance.LewelExpLabel.transform.position, Quaternion.identity); 
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.to ( Master.instance.intManagerSkr.InTower.transform, 1f, new GoTweenConfig().scale(new Vector3 (1.2f, 1.2f, 1.2f),false));
		NaliczanieObj.GetComponent<AudioSource> ().Play ();

		TwenDyst.play ();

	}//KONIEC

	/// <summary>
	/// Kept so the effects can pause and play it and a new count can destroy the old one.
	/// </summary>
	GoTween TwenDyst;
	IEnumerator NaliczanieDystansu(){//Ładnie naliczaj distans
		yield return null;
		if(TwenDyst != null){
			TwenDyst.destroy ();
		}

		// The count lasts Distance/100 seconds, so 250 takes 2.5 s. The wait below does not
		// include time spent paused by effects.
		float Czas = PlayerManager.instance.Distance / 100f;
		Go.defaultEaseType = GoEaseType.Linear;
		if (PlayerManager.instance.Distance > 0) {
			NaliczanieObj.GetComponent<AudioSource> ().Play ();
			TwenDyst = Go.to (this, Czas, new GoTweenConfig ().intProp ("DystansCount", PlayerManager.instance.Distance, false)
				.onComplete (c => {
				NaKoniecDyst();
			}));			
			yield return new WaitForSeconds(Czas + 0.1f);
		} else {
			// With zero distance there is no tween, no sound and no record check.
			DystansCount = 0;
			DystanceLabel.text = DystansCount.ToString ();
		}
	}

	void NaKoniecDyst(){
		NaliczanieObj.GetComponent<AudioSource> ().Stop ();
		// A new record needs a strictly greater distance.
		if (DystansCount > DataCR.instance.DistanceRecord)
			RekordDystans ();
	}

	void RekordDystans(){
		AudioManager.instance.Audio1FromString ("Rekord", 1f, 1f);
		// The record is saved and published before the label is refreshed and highlighted.
		DataCR.instance.DistanceRecord = DystansCount;
		DataCR.instance.SaveZmienne ();
		Android.instance.PublikujWyniki ();

		DystRecLabel.text = DataCR.instance.DistanceRecord.ToString ();

		DystRecLabel.color = new Color (1, 0.8f, 0, 1);
		RecordDystOpis.color = new Color (1, 0.8f, 0, 1);
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.to (RecordDystOpis.transform,1.5f,new GoTweenConfig().scale(new Vector3(1.8f,1.8f,1f),false));

		Transform Gwaizdki = Resources.Load("Prefab/StPartGuiSmall", typeof(Transform)) as Transform;
		Transform NoweGw = PoolManager.Pools["P"].Spawn(Gwaizdki,RecordDystOpis.transform.position,Quaternion.identity);
		NoweGw.transform.parent = transform;
	}

	int CoinCountT;
	public int CoinCount{
		get {
			return CoinCountT;
		}
		set { 
			if (CoinCountT != value) {
				// The pitch rises from 0.9 toward 1.4 as the count approaches CoinCollected. At 50
				// of 100 it is 0.9 + 0.25 = 1.15.
				float Pitch = 0.9f + ((float)value / PlayerManager.instance.CoinCollected) / 2;
				CoinLabel.gameObject.GetComponent<AudioSource> ().pitch = Pitch;

				CoinLabel.text = value.ToString ();
				int Total = (int)TotalCoinTemp + value;
				PlayerManager.instance.TotalCoinLabel.text = Total.ToString ();
			}
			CoinCountT = value;
		}
	}
	IEnumerator NaliczanieMonet(){//Ładnie naliczaj donety
		yield return null;
		CoinCount = 0;
		CoinLabel.text = "0";
		// Counting lasts CoinCollected/200 seconds, so 300 coins take 1.5 s.
		float Czas = PlayerManager.instance.CoinCollected / 200f;
		if (PlayerManager.instance.CoinCollected > 0) {
			CoinLabel.gameObject.GetComponent<AudioSource> ().Play ();

			Go.defaultEaseType = GoEaseType.Linear;
			Go.to (this, Czas, new GoTweenConfig ().intProp ("CoinCount", PlayerManager.instance.CoinCollected, false)
				.onComplete (c => {			
					NaKoniecMonect();
				}));
			yield return new WaitForSeconds(Czas + 0.1f);

			// The record check comes after the wait, when the count has finished. Zero coins skip
			// it.
			if (DataCR.instance.CoinsRecord < PlayerManager.instance.CoinCollected) {
				CoinRekord ();
			}
		}
	}

	void NaKoniecMonect(){
		CoinLabel.gameObject.GetComponent<AudioSource> ().Stop ();
		// The doubling button appears only when the ad check passes, coins are between 1 and 309,
		// and this is a third end.
		if (UnityAds_Kontroler.instance.CzyJestReklamaPodwajacza () && PlayerManager.instance.CoinCollected > 0 && PlayerManager.instance.CoinCollected < 310 && DataCR.instance.IleRazyEnd % 3 == 0) {
			Btn2Duble.gameObject.SetActive (true);
			AudioManager.instance.Audio1FromString ("Rekord", 1.2f, 1f);
			Go.defaultEaseType = GoEaseType.BackIn;
			Go.to (Btn2Duble.transform, 1.5f, new GoTweenConfig ().scale (new Vector3 (1.5f, 1.5f, 1.5f), false));
		}
	}
	public void BylPodwajacz(){
		StartCoroutine (BylPodwajaczE ());
	}

	IEnumerator BylPodwajaczE(){
		yield return new WaitForSeconds(.2f);
		AudioManager.instance.Audio1FromString ("Cash", 1.2f, 1f);
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.to (CoinLabel.transform, 1.5f, new GoTweenConfig ().scale (new Vector3 (1.5f, 1.5f, 1.5f), false));
		// Adding through CoinCount updates both labels. TotalCoin gets the same amount again and
		// is saved.
		CoinCount += PlayerManager.instance.CoinCollected;
		DataCR.instance.TotalCoin += PlayerManager.instance.CoinCollected;
		DataCR.instance.SaveZmienne ();
	}

	void CoinRekord(){
		AudioManager.instance.Audio1FromString ("Rekord", 1.2f, 1f);
		DataCR.instance.CoinsRecord = PlayerManager.instance.CoinCollected;
		DataCR.instance.SaveZmienne ();
		Android.instance.PublikujWyniki ();

		CoinRecLabel.text = DataCR.instance.CoinsRecord.ToString ();
		CoinRecLabel.color = new Color (1, 0.8f, 0, 1);
		RecordCoinOpis.color = new Color (1, 0.8f, 0, 1);
		Go.defaultEaseType = GoEaseType.BackIn;
		Go.to (RecordCoinOpis.transform,1.5f,new GoTweenConfig().scale(new Vector3(1.8f,1.8f,1f),false));

		Transform Gwaizdki = Resources.Load("Prefab/StPartGuiSmall", typeof(Transform)) as Transform;
		PoolManager.Pools["P"].Spawn(Gwaizdki,RecordCoinOpis.transform.position,Quaternion.identity);
	}
}
