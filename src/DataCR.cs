/*
 * Holds the player's progress and settings in one scene object reached through instance, saves
 * them to a local binary file and syncs a JSON copy with Google Play Games snapshots. SaveZmienne
 * copies the live fields into a PlayerData, keeps it in PlayerDataHolder and writes the file,
 * while LoadZmienne reads the file back and assigns the fields, running the setters for coins,
 * audio and music. SendDataToCloud uploads PlayerDataHolder, not the live fields, so the cloud
 * gets the last saved or loaded state. When a loaded snapshot has a higher ExtToalCoin than the
 * local value, the player is prompted, and NadpiszLocalDate then replaces the local file with it
 * and reloads scene 0.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Prime31;
using System.Text;


public class DataCR : MonoBehaviour{
	public  static DataCR instance;
	/// <summary>
	/// Backing field for TotalCoin; writing it directly skips the coin label refresh done by the
	/// property setter.
	/// </summary>
	public int TotalCoinT;
	public int LevelExp=1;
	public int CoinsRecord;
	public int DistanceRecord;
	public bool Intro;
	/// <summary>
	/// Backing fields for AudioOff and MusicOff; assign through the properties so the listener
	/// volume and the music source follow the flag.
	/// </summary>
	bool AudioOffT;
	
	bool MusicOffT;
	
	public bool Tutorial;
	public bool LikeFacebook;
	public bool LikeTwitter;
	public bool LikeYouTube;
	
   /// <summary>
   /// Each item list starts with 50 default entries (false or 0), so indexes 0 to 49 are valid
   /// before any load; after LoadZmienne the length is whatever was saved.
   /// </summary>
   public List<bool> SingleUseItems= new List<bool> ( new bool[50]);
   public List<int> UgradeItems= new List<int> ( new int[50]);
   public List<int> UpgradeEquipItem= new List<int> ( new int[50]);
   public List<bool> UpgradeEquipItemBool= new List<bool> ( new bool[50]);
   public List<int> MultipleItems= new List<int> ( new int[50]);
	public List<bool> EquipItems= new List<bool> ( new bool[50]);
	public List<bool> EquipItemsBool= new List<bool> ( new bool[50]);
	public List<int> WeightPowerUpRodz= new List<int> ( new int[50]);
	public List<bool> AchivBool= new List<bool> ( new bool[50]);

	public int DistanceAchiveded;
	public bool RemoveAdds;
public int IleRazyEnd;
	public bool CoinDubler;
	public bool ApplePremium;

	public int JakiJezyk;
	public bool PierwszyRazJezyk;
	public bool TestPusta;
	 public string nazwaPlikuICloud="DataICloud_";
	public int Kroki;
	public List<int> Test= new List<int> ( new int[10]);
	public bool AskReview;
    public string DataCloud;
	public int ExtToalCoin;
	public bool BylaReklamaDh2;
	public string PrintMy;
	public string PrintMy2;
	public bool CheckAndSave;
	public bool NadpiszKlase;




	/// <summary>
	/// Subscribes to the snapshot events, and OnDisable removes the same handlers, so re-enabling
	/// the object does not register them twice and a disabled object gets no callbacks.
	/// </summary>
	void OnEnable()
	{
		GPGManager.loadSnapshotSucceededEvent +=loadSnapshotSucceededEvent;
		GPGManager.snapshotListUserSelectedSnapshotEvent +=snapshotListUserSelectedSnapshotEvent;
		GPGManager.snapshotListUserRequestedNewSnapshotEvent +=snapshotListUserRequestedNewSnapshotEvent;
		GPGManager.snapshotListCanceledEvent +=snapshotListCanceledEvent;
		GPGManager.loadSnapshotFailedEvent +=loadSnapshotFailedEvent;
		GPGManager.saveSnapshotSucceededEvent +=saveSnapshotSucceededEvent;
		GPGManager.saveSnapshotFailedEvent +=saveSnapshotFailedEvent;


	}

	void OnDisable()
	{
		GPGManager.loadSnapshotSucceededEvent -=loadSnapshotSucceededEvent;
		GPGManager.snapshotListUserSelectedSnapshotEvent -=snapshotListUserSelectedSnapshotEvent;
		GPGManager.snapshotListUserRequestedNewSnapshotEvent -=snapshotListUserRequestedNewSnapshotEvent;
		GPGManager.snapshotListCanceledEvent -=snapshotListCanceledEvent;
		GPGManager.loadSnapshotFailedEvent -=loadSnapshotFailedEvent;
		GPGManager.saveSnapshotSucceededEvent -=saveSnapshotSucceededEvent;
		GPGManager.saveSnapshotFailedEvent -=saveSnapshotFailedEvent;
	}


	/// <summary>
	/// Sets the shared instance used by SendDataToCloud and other scripts; ApplePremium starts
	/// true, but LoadZmienne replaces it with the saved value.
	/// </summary>
	void Awake()
	{
	instance = this;
		ApplePremium = true;
	}

	public int TotalCoin
	{
		get {return TotalCoinT;}
		// The coin label is updated only when a PlayerManager exists, so setting coins before that
		// object is up just stores the number.
		set{TotalCoinT = value;
		if (PlayerManager.instance != null)
			{
			PlayerManager.instance.TotalCoinLabel.text = TotalCoinT.ToString (); }}
	}
	public bool AudioOff
	{
		get {return AudioOffT;}
		set
		{
			AudioOffT = value;
			// Muting goes through the global AudioListener volume: true gives 0, false gives 1.
			if (AudioOffT == true)
			{
				AudioListener.volume = 0;
			}
			if (AudioOffT == false){
				AudioListener.volume = 1;
			}
		}
	}
	public bool MusicOff
	{
		get {return MusicOffT;}
		set
		{
			MusicOffT = value;
			// Without an AudioManager the flag is only stored, and the music source is left as it
			// is.
			if (AudioManager.instance != null) {
				if (MusicOffT == true) {
						AudioManager.instance.MusicSource.enabled = false;
					
				}
				// Turning music on both enables the source and calls Play on it.
				if (MusicOffT == false) {
						AudioManager.instance.MusicSource.enabled = true;
						AudioManager.instance.MusicSource.Play ();
					
				}
			}
		}
	}





/// <summary>
/// Kroki is incremented before the copy, so every save writes a count one higher than the one
/// before.
/// </summary>
public void SaveZmienne()

	{ Kroki++;
	// The file is written with BinaryFormatter despite its .XML name, and File.Create truncates
	// any existing save.
	BinaryFormatter bf = new BinaryFormatter();
	FileStream file = File.Create (Application.persistentDataPath + "/D_Game.XML");
		PlayerData data = new PlayerData();
		data.LevelExp = LevelExp;
		data.TotalCoin = TotalCoin;
		data.CoinsRecord = CoinsRecord;
		data.DistanceRecord = DistanceRecord;
		data.Intro = Intro;
		data.AudioOff = AudioOff;
		data.MusicOff = MusicOff;
		data.Tutorial = Tutorial;
		data.LikeFacebook = LikeFacebook;
		data.LikeTwitter = LikeTwitter;
		data.LikeYouTube = LikeYouTube;
		// Lists are assigned by reference, so this PlayerData and the live fields share the same
		// list objects until one side is replaced.
		data.SingleUseItems = SingleUseItems;
		data.UgradeItems = UgradeItems;
		data.UpgradeEquipItem = UpgradeEquipItem;
		data.UpgradeEquipItemBool = UpgradeEquipItemBool;
		data.MultipleItems = MultipleItems;
		data.EquipItems = EquipItems;
		data.EquipItemsBool = EquipItemsBool;
		data.WeightPowerUpRodz = WeightPowerUpRodz;
		data.AchivBool = AchivBool;
		data.DistanceAchiveded = DistanceAchiveded;
		data.RemoveAdds = RemoveAdds;
		data.IleRazyEnd = IleRazyEnd;
		data.CoinDubler = CoinDubler;
		data.ApplePremium = ApplePremium;

		data.JakiJezyk = JakiJezyk;
		data.PierwszyRazJezyk = PierwszyRazJezyk;
		data.TestPusta = TestPusta;
		data.Kroki = Kroki;
		data.Test = Test;
		data.AskReview = AskReview;
		data.DataCloud = DataCloud;
		data.ExtToalCoin = ExtToalCoin;
	data.BylaReklamaDh2 = BylaReklamaDh2;

		// PlayerDataHolder keeps this saved copy for SendDataToCloud to upload.
		PlayerDataHolder = data;
	bf.Serialize (file, data);
	file.Close ();

	// Runs after the file is closed and needs PlayerManager.instance to exist.
	PlayerManager.instance.OdsierzRzeczy ();

	}

/// <summary>
/// Does nothing when no save file exists, so the field defaults stay in place.
/// </summary>
public void LoadZmienne()
	{if (File.Exists (Application.persistentDataPath+"/D_Game.XML"))

			{BinaryFormatter bf = new BinaryFormatter ();
				FileStream file = File.Open (Application.persistentDataPath + "/D_Game.XML", FileMode.Open);
				PlayerData data = new PlayerData ();
				// If deserialization throws, finally still closes the file and the exception
				// leaves the method before any field is changed.
				try { data = bf.Deserialize (file) as PlayerData; }
				finally { file.Close (); } // data containes everything that we need to now
				PlayerDataHolder = data;
				LevelExp = data.LevelExp;
				// Assigning through TotalCoin, AudioOff and MusicOff rather than their backing
				// fields applies the loaded values to the coin label, volume and music at once.
				TotalCoin = data.TotalCoin;
				CoinsRecord = data.CoinsRecord;
				DistanceRecord = data.DistanceRecord;
				Intro = data.Intro;
				AudioOff = data.AudioOff;
				MusicOff = data.MusicOff;
				Tutorial = data.Tutorial;
				LikeFacebook = data.LikeFacebook;
				LikeTwitter = data.LikeTwitter;
				LikeYouTube = data.LikeYouTube;
				SingleUseItems = data.SingleUseItems;
				UgradeItems = data.UgradeItems;
				UpgradeEquipItem = data.UpgradeEquipItem;
				UpgradeEquipItemBool = data.UpgradeEquipItemBool;
				MultipleItems = data.MultipleItems;
				EquipItems = data.EquipItems;
				EquipItemsBool = data.EquipItemsBool;
				WeightPowerUpRodz = data.WeightPowerUpRodz;
				AchivBool = data.AchivBool;
				DistanceAchiveded = data.DistanceAchiveded;
				RemoveAdds = data.RemoveAdds;
				IleRazyEnd = data.IleRazyEnd;
				CoinDubler = data.CoinDubler;
				ApplePremium = data.ApplePremium;
				JakiJezyk = data.JakiJezyk;
				PierwszyRazJezyk = data.PierwszyRazJezyk;
				TestPusta = data.TestPusta;
				Kroki = data.Kroki;
				Test = data.Test;
				AskReview = data.AskReview;
				DataCloud = data.DataCloud;
				ExtToalCoin = data.ExtToalCoin;
				BylaReklamaDh2 = data.BylaReklamaDh2;


				// Loading clears NadpiszKlase if it was set.
				if (NadpiszKlase == true)
				{
					NadpiszKlase = false;
				}
	PlayerManager.instance.OdsierzRzeczy ();


			}
		 }

/// <summary>
/// Resets progress only when a save file exists, but in every case it deletes the cloud snapshot,
/// schedules a reload and saves, so the current state ends up on disk.
/// </summary>
public void Delete()

	{if (File.Exists (Application.persistentDataPath+"/D_Game.XML"))
		{
		LevelExp = 1;
		TotalCoin =0;
		CoinsRecord=0;
		DistanceRecord=0;
		Intro=false;
		AudioOff=false;
		MusicOff=false;

		Tutorial=false;
		LikeFacebook=false;
		LikeTwitter=false;
		LikeYouTube=false;
		
		SingleUseItems = new List<bool> ( new bool[50]);
		UgradeItems= new List<int> ( new int[50]);
		UpgradeEquipItem= new List<int> ( new int[50]);
		UpgradeEquipItemBool= new List<bool> ( new bool[50]);
		MultipleItems= new List<int> ( new int[50]);
		EquipItems= new List<bool> ( new bool[50]);
		EquipItemsBool= new List<bool> ( new bool[50]);
		WeightPowerUpRodz= new List<int> ( new int[50]);
		AchivBool= new List<bool> ( new bool[50]);
		DistanceAchiveded=0;
		// RemoveAdds, CoinDubler, ApplePremium and JakiJezyk keep their current values through a
		// reset.
		RemoveAdds=RemoveAdds;
		IleRazyEnd=0;
		CoinDubler=CoinDubler;
		ApplePremium=ApplePremium;

		JakiJezyk=JakiJezyk;
		PierwszyRazJezyk=false;
		TestPusta=false;
		Kroki=0;
		Test= new List<int> ( new int[10]);
		AskReview=false;
		DataCloud=string.Empty;
		ExtToalCoin =0;
		BylaReklamaDh2 =false;

		}
		SkasujCloudDate();
		// The coroutine waits 0.1 s before loading scene 0, so the SaveZmienne call below writes
		// the reset state first.
		StartCoroutine(ZresetujGre());
		SaveZmienne ();
	}
	
	IEnumerator ZresetujGre()
		{
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel (0);

	}

/// <summary>
/// Waits one second, then uploads.
/// </summary>
IEnumerator SendDataCloudE()
	{
	yield return new WaitForSeconds(1f);
		SendDataToCloud ();
	}

#region snapshot methods

	/// <summary>
	/// Last state written by SaveZmienne or read by LoadZmienne; this is what SendDataToCloud
	/// encodes.
	/// </summary>
	public PlayerData PlayerDataHolder =new PlayerData ();

	public void SendDataToCloud()
	{
		// Skips the upload without any message when the player is not signed in.
		if (PlayGameServices.isSignedIn ())
		{
			var JsonPlayer = Json.encode (DataCR.instance.PlayerDataHolder);
			var snapshotData = Encoding.UTF8.GetBytes (JsonPlayer);

		// Saves under the fixed name snappy2, which LoadDataFromCloud and SkasujCloudDate also
		// use, with the MostRecentlyModified conflict policy.
		PlayGameServices.saveSnapshot( "snappy2", true, snapshotData, "The description of the data", GPGSnapshotConflictPolicy.MostRecentlyModified );
			Debug.Log ( "Wyslane" + PlayerDataHolder.ExtToalCoin);
		}
	}
	public void LoadDataFromCloud()
	{
		if (PlayGameServices.isSignedIn ())
		{
			// The result arrives later through loadSnapshotSucceededEvent or
			// loadSnapshotFailedEvent.
			PlayGameServices.loadSnapshot("snappy2");
		}

	}
	
	public void SprawdzChmure()
	{
		LoadDataFromCloud();
	}

	/// <summary>
	/// Set by loadSnapshotSucceededEvent and read by ZapytakCzyNadpisac and NadpiszLocalDate.
	/// </summary>
	PlayerData Clouddata;
	public PlayerData DataFromCloud;
	public string Mesage;
	public string CloudMesage;
	public string LocalMesage;
	/// <summary>
	/// Prepares the UI for the cloud prompt: closes any open window, pauses a running game and
	/// hides the store and end panels. It then fills the three message strings and opens the
	/// in-game or menu version of the window.
	/// </summary>
	void ZapytakCzyNadpisac()
	{
	Master.instance.Pauza = false;
		
		if (Master.instance.OknoSkr.OknoTemp != null)
			Master.instance.OknoSkr.SkasujOkno ();


		// Pauza was cleared above, so this pauses whenever GameOn is true.
		if (Master.instance.GameOn == true && Master.instance.Pauza == false )	{
			
			
			Master.instance.PauzaBezOkna = true;
			Master.instance.Pauza = true;
		}
		
		if (Master.instance.intManagerSkr.Podstrona == 1 && Store.instance != null)
		{
			Store.instance.Tablice.gameObject.SetActive (false);
			Store.instance.Podstrony.gameObject.SetActive (false);
		}
		
		if (End.instance != null)
		{
			End.instance.NaliczanieObj.gameObject.SetActive (false);
		}
		
		string Tytul = ObiektyManager.instance.Teksty [148];

		if (Clouddata != null)
		{
			Mesage = ObiektyManager.instance.Teksty [149];
			// Both summaries show level and coins, the cloud one from Clouddata and the local one
			// from the live fields.
			CloudMesage = ObiektyManager.instance.Teksty [151]+":\n"+ObiektyManager.instance.Teksty [5]+": "+ Clouddata.LevelExp.ToString () +"\n"+ ObiektyManager.instance.Teksty [9]+":  " + Clouddata.TotalCoin;
			LocalMesage = ObiektyManager.instance.Teksty [150]+":\n " + ObiektyManager.instance.Teksty [5]+": " +LevelExp.ToString () +"\n"+ObiektyManager.instance.Teksty [9]+":  "+TotalCoin.ToString ();
			
			if (Master.instance.GameOn == true){
				Master.instance.OknoSkr.OtworzCloudOknoPodczGry ();
			}
			else
			{
				Master.instance.OknoSkr.OtworzCloudOkno ();
			}
		}
	}

	
	/// <summary>
	/// Writes Clouddata over the local save, then loads it so the fields match before scene 0
	/// reloads; Clouddata must have been set by a successful snapshot load.
	/// </summary>
	public void NadpiszLocalDate()
	{


		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = File.Create (Application.persistentDataPath + "/D_Game.XML");
		
		bf.Serialize (file, Clouddata);
		file.Close ();
		LoadZmienne ();
		EtceteraAndroid.showToast (ObiektyManager.instance.Teksty [154], true);
		Application.LoadLevel (0);
	}

	
	void loadSnapshotSucceededEvent( GPGSnapshot snapshot )
	{
		Debug.Log( "loadSnapshotSucceededEvent" );
		Utils.logObject( snapshot );
		Debug.Log ("1111111");
		// The snapshot bytes are UTF-8 JSON, matching how SendDataToCloud encodes
		// PlayerDataHolder.
		string snapshotData = System.Text.Encoding.UTF8.GetString( snapshot.snapshotData );
		Debug.Log ("444444");
		PlayerData data = Json.decode<PlayerData>(snapshotData);
		Clouddata = data;

		Debug.Log ("55555" + Clouddata.TotalCoin.ToString ());
		Debug.Log("Local"+ExtToalCoin +"      |Cloud"+Clouddata.ExtToalCoin );

		// The prompt appears only when the cloud ExtToalCoin is strictly higher: local 100 and
		// cloud 150 prompts, while an equal or lower cloud value leaves local data as it is.
		if (Clouddata.ExtToalCoin > ExtToalCoin)
		{
			ZapytakCzyNadpisac();
		}
	}
	
	void snapshotListUserSelectedSnapshotEvent( GPGSnapshotMetadata metadata )
	{
		Debug.Log( "snapshotListUserSelectedSnapshotEvent" );
		Utils.logObject( metadata );
	}


	void snapshotListUserRequestedNewSnapshotEvent()
	{
		Debug.Log( "snapshotListUserRequestedNewSnapshotEvent" );
	}


	void snapshotListCanceledEvent()
	{
		Debug.Log( "snapshotListCanceledEvent" );
	}


	void loadSnapshotFailedEvent( string error )
	{
		Debug.Log( "loadSnapshotFailedEvent: " + error );
	}


	void saveSnapshotSucceededEvent()
	{
		Debug.Log( "saveSnapshotSucceededEvent" );
	}


	void saveSnapshotFailedEvent( string error )
	{
		Debug.Log( "saveSnapshotFailedEvent: " + error );
	}


	/// <summary>
	/// Deletes the same snappy2 snapshot and shows a toast, but only when signed in.
	/// </summary>
	public void SkasujCloudDate()
	{
		if (PlayGameServices.isSignedIn ())
		{
			PlayGameServices.deleteSnapshot("snappy2");
			EtceteraAndroid.showToast (ObiektyManager.instance.Teksty [154],true);
		}
	}



	#endregion


	/// <summary>
	/// Mirror of the saved DataCR fields, used for both the binary local file and the JSON cloud
	/// snapshot; a new field here also needs matching lines in SaveZmienne and LoadZmienne.
	/// </summary>
	[Serializable]

	public class PlayerData
	{

		public int LevelExp=1;
		public int TotalCoin;
		public int CoinsRecord;
		public int DistanceRecord;
		public bool Intro;
		public bool AudioOff;

		public bool MusicOff;

		public bool Tutorial;
		public bool LikeFacebook;
		public bool LikeTwitter;
		public bool LikeYouTube;
		
		public List<bool> SingleUseItems= new List<bool> ( new bool[50]);
		public List<int> UgradeItems= new List<int> ( new int[50]);
		public List<int> UpgradeEquipItem= new List<int> ( new int[50]);
		public List<bool> UpgradeEquipItemBool= new List<bool> ( new bool[50]);
		public List<int> MultipleItems= new List<int> ( new int[50]);
		public List<bool> EquipItems= new List<bool> ( new bool[50]);
		public List<bool> EquipItemsBool= new List<bool> ( new bool[50]);
		public List<int> WeightPowerUpRodz= new List<int> ( new int[50]);
		public List<bool> AchivBool= new List<bool> ( new bool[50]);
		
		public int DistanceAchiveded;
		public bool RemoveAdds;
		public int IleRazyEnd;
		public bool CoinDubler;
		public bool ApplePremium;
		public int JakiJezyk;
		public bool PierwszyRazJezyk;
		public bool TestPusta;
		public int Kroki;
		public List<int> Test= new List<int> ( new int[10]);
		public bool AskReview;
		public string DataCloud;
		public int ExtToalCoin;
		public bool BylaReklamaDh2;

	}

}
