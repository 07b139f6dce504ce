/*
 * Connects the game to Android services: AdMob interstitial and rewarded ads, Unity Ads
 * initialisation, Google in-app billing, native alert dialogs, and Play Games sign-in and
 * leaderboards. OnEnable and OnDisable attach and detach the plugin event handlers. Awake
 * registers the static instance and starts sign-in. Start initialises billing and, unless ads are
 * removed, loads the first ads and starts the ad timer. A purchase goes from BtnInApp through the
 * store to purchaseSucceededEvent, which re-queries inventory; queryInventorySucceededEvent then
 * fills the price table and grants items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using Prime31;

public class Android : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake; other code reaches this component through it.
	/// </summary>
	public static Android instance;
	
	/// <summary>
	/// True once an interstitial has loaded. OdpalReklame clears it before showing the ad.
	/// </summary>
	public bool ReklamaGotowa;

	/// <summary>
	/// Set by the billing events. While it is false, BtnInApp and OnApplicationFocus retry
	/// initialisation instead of buying.
	/// </summary>
	public bool billingSupported;

	/// <summary>
	/// Prices indexed by BtnInApp id: 0 coin_dubler, 1 small_coin_pack, 2 large_coin_pack, 3
	/// mega_coin_pack, 4 remove_ads. It stays null until inventory returns SKU details.
	/// </summary>
	public string[] Ceny;
	
	/// <summary>
	/// Grows by 0.5 every 30 seconds, so one unit equals one minute since the timer was last reset.
	/// </summary>
	public float TimeOdReklamy;

	public string gameId_UnityAds = "YOUR_UNITY_ADS_GAME_ID";

	/// <summary>
	/// Every subscription here has a matching removal in OnDisable. Adding one without the other
	/// leaves a handler bound to a disabled component.
	/// </summary>
	void OnEnable()
	{
		
		// Ad Receive
		AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialLeavingApplicationEvent += interstitialLeavingApplicationEvent;
		AdMobAndroidManager.interstitialPresentingScreenEvent += interstitialPresentingScreenEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
		AdMobAndroidManager.rewardBasedAdReceivedEvent += rewardBasedAdReceivedEvent;
		AdMobAndroidManager.rewardBasedAdFailedEvent += rewardBasedAdFailedEvent;
		AdMobAndroidManager.rewardBasedAdRewardedUserEvent += rewardBasedAdRewardedUserEvent;
		
		// In - App Purchase
		
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

		// Etcetera Alert Dialog

		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent += alertCancelledEvent;
		EtceteraAndroidManager.promptFinishedWithTextEvent += promptFinishedWithTextEvent;
		EtceteraAndroidManager.promptCancelledEvent += promptCancelledEvent;

		//PlayGameServices 

		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
	}

	void OnDisable()
	{
		// Ad Receive
		AdMobAndroidManager.interstitialDismissingScreenEvent -= interstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialLeavingApplicationEvent -= interstitialLeavingApplicationEvent;
		AdMobAndroidManager.interstitialPresentingScreenEvent -= interstitialPresentingScreenEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;

		AdMobAndroidManager.rewardBasedAdReceivedEvent -= rewardBasedAdReceivedEvent;
		AdMobAndroidManager.rewardBasedAdFailedEvent -= rewardBasedAdFailedEvent;

		AdMobAndroidManager.rewardBasedAdRewardedUserEvent -= rewardBasedAdRewardedUserEvent;

		// In - App Purchase
		
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;

		// Etcetera Alert Dialog
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent -= alertCancelledEvent;
		EtceteraAndroidManager.promptFinishedWithTextEvent -= promptFinishedWithTextEvent;
		EtceteraAndroidManager.promptCancelledEvent -= promptCancelledEvent;

		//PlayGameServices
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
	}

	/// <summary>
	/// After sign-in the cloud save is checked. The null check covers sign-in finishing before
	/// DataCR exists.
	/// </summary>
	void authenticationSucceededEvent( string param )
	{
		Debug.Log( "authenticationSucceededEvent: " + param );

		if(DataCR.instance!= null)
		DataCR.instance.SprawdzChmure();
	}

	void Awake()
	{
		instance=this;

		if(!PlayGameServices.isSignedIn())
		{
		PlayGameServices.authenticate();
		}

		Advertisement.Initialize (gameId_UnityAds);
	}

	/// <summary>
	/// Started only from Start, and only when ads are not removed. Five 30-second ticks reach the
	/// 2.5 that ReklamaPelnoEkrWGrze requires, which is 150 seconds.
	/// </summary>
	IEnumerator ZliczanieCZasu()
	{
		TimeOdReklamy =0;

		while(true)
		{
			yield return new WaitForSeconds(30f);
			TimeOdReklamy+=0.5f;
		}
	}

	/// <summary>
	/// Billing starts after 0.05 s and ads after a further 0.6 s. DataCR.instance must exist by the
	/// second step.
	/// </summary>
	IEnumerator Start()
	{
		yield return new WaitForSeconds(0.05f);

		InitializeIAB();

		yield return new WaitForSeconds(0.6f);

		if(!DataCR.instance.RemoveAdds)
		{
		AdMobAndroid.requestInterstitial ("YOUR_ADMOB_INTERSTITIAL_ID");
		StartCoroutine(ZliczanieCZasu());
		AskeForRewardAds();
		} 

		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Sends the coin, distance and level records to three leaderboards. Does nothing while signed
	/// out.
	/// </summary>
	public void PublikujWyniki()
	{
		if(PlayGameServices.isSignedIn())
		{
		PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_COINS", DataCR.instance.CoinsRecord, string.Empty);
		PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_DISTANCE", DataCR.instance.DistanceRecord, string.Empty);
		PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL", DataCR.instance.LevelExp, string.Empty);
		}
	}
							
	/// <summary>
	/// Runs both on gaining and on losing focus, and retries billing set-up each time until
	/// billingSupportedEvent has fired.
	/// </summary>
	void OnApplicationFocus(bool isFocus)
	{
			if(!billingSupported)
			{
				InitializeIAB();
			}
	}

	/// <summary>
	/// Ids 0 to 4 follow the Ceny order; any other id does nothing. Without billing support, a tap
	/// only restarts initialisation, so the player must tap again once billing is ready.
	/// </summary>
	public void BtnInApp(int id)
	{
		if(billingSupported)
		{
		if(id == 0)
		{
			GoogleIAB.purchaseProduct("coin_dubler");
		}
		else if(id == 1)
		{
			GoogleIAB.purchaseProduct("small_coin_pack");
		}
		else  if (id == 2)
		{
			GoogleIAB.purchaseProduct("large_coin_pack");
		}
		else if (id == 3)
		{
			GoogleIAB.purchaseProduct("mega_coin_pack");
		}
		else if (id == 4)
		{
			GoogleIAB.purchaseProduct("remove_ads");
		}
		}
		else InitializeIAB();
	}

	/// <summary>
	/// Guarded by the RemoveAdds flag, so the save, toast and button update happen at most once,
	/// however many purchases call it.
	/// </summary>
	void UsuniecieReklam()
	{
		if(!DataCR.instance.RemoveAdds)
		{
		DataCR.instance.RemoveAdds = true;
		DataCR.instance.SaveZmienne();

		EtceteraAndroid.showToast(ObiektyManager.instance.Teksty[140], true);

		if(btnRemovAdds.instance != null)
		btnRemovAdds.instance.Kupione();
		}
	}

	#region Metody IAB 

	void InitializeIAB()
	{
		string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

		GoogleIAB.init( publicKey );
	}

	/// <summary>
	/// Asks about all five products. The answer arrives in queryInventorySucceededEvent or
	/// queryInventoryFailedEvent.
	/// </summary>
	void QueryInventory()
	{
		string[] skus =
		{ 
			"coin_dubler", 
			"large_coin_pack", 
			"mega_coin_pack", 
			"remove_ads", 
			"small_coin_pack" 
		};

		GoogleIAB.queryInventory( skus );
	}
	
	/// <summary>
	/// Billing readiness triggers an inventory query, which also grants purchases still owned from
	/// earlier sessions.
	/// </summary>
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
		billingSupported = true;
		
		QueryInventory();
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
		billingSupported = false;
	}

		void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Utils.logObject( purchases );
		Utils.logObject( skus );
		
		// Both the price table and the purchase grants sit inside this check, so with no SKU
		// details neither one runs.
		if(skus.Count > 0)
		{ 
		// The array is rebuilt on each query. A product missing from skus leaves its slot null.
		Ceny = new string[5];


		for(int a = 0; a<skus.Count;a++) 
		{
			if(skus[a].productId == "coin_dubler") { Ceny[0] = skus[a].price.ToUpper(); }
			if(skus[a].productId == "small_coin_pack") {Ceny[1]= skus[a].price.ToUpper();}
			if(skus[a].productId == "large_coin_pack") {Ceny[2]=skus[a].price.ToUpper();}
		    if(skus[a].productId == "mega_coin_pack") {Ceny[3]=skus[a].price.ToUpper();}
			if(skus[a].productId == "remove_ads") {Ceny[4]=skus[a].price.ToUpper();}
		}


		// coin_dubler and remove_ads are never consumed, so they appear in every later query;
		// DataCR flags keep them from being granted twice. Coin packs are consumed right after
		// granting.
		for(int a=0;a<purchases.Count;a++)
		{
			if(purchases[a].productId == "coin_dubler")
			{
				if(!DataCR.instance.CoinDubler)
				{
				DataCR.instance.CoinDubler = true;
				DataCR.instance.SaveZmienne();

				EtceteraAndroid.showToast(ObiektyManager.instance.Teksty[141], true);

				if(btnCoinDubbler.instance != null)
				btnCoinDubbler.instance.Kupione();

				// Any owned coin_dubler or coin pack also removes ads.
				UsuniecieReklam();
				}

			}
			else if(purchases[a].productId == "small_coin_pack")
			{
				// If consumeProduct fails, the pack stays owned and the next inventory query adds
				// the 6000 coins again. consumePurchaseFailedEvent only logs.
				DataCR.instance.TotalCoin +=6000;
				DataCR.instance.SaveZmienne();

				if(PlayGameServices.isSignedIn())
				{DataCR.instance.SendDataToCloud();}

				EtceteraAndroid.showToast(ObiektyManager.instance.Teksty[139], true);
				GoogleIAB.consumeProduct("small_coin_pack");

				UsuniecieReklam();
			}
			else if(purchases[a].productId == "large_coin_pack")
			{
				DataCR.instance.TotalCoin +=15000;
				DataCR.instance.SaveZmienne();

				if(PlayGameServices.isSignedIn())
				{DataCR.instance.SendDataToCloud();}

				EtceteraAndroid.showToast(ObiektyManager.instance.Teksty[139], true);
				GoogleIAB.consumeProduct("large_coin_pack");

				UsuniecieReklam();
			}
			else if(purchases[a].productId == "mega_coin_pack")
			{
				DataCR.instance.TotalCoin +=80000;
				DataCR.instance.SaveZmienne();

				if(PlayGameServices.isSignedIn())
				{DataCR.instance.SendDataToCloud();}

				EtceteraAndroid.showToast(ObiektyManager.instance.Teksty[139], true);
				GoogleIAB.consumeProduct("mega_coin_pack");

				UsuniecieReklam();
			}
			else if(purchases[a].productId == "remove_ads")
			{
					if(!DataCR.instance.RemoveAdds)
					{
					UsuniecieReklam();
					}
			}
		}
		}
	}
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}


	/// <summary>
	/// Nothing is granted here. The QueryInventory call that follows sees the new purchase and
	/// grants it.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );

		QueryInventory();
	}
	
	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
	}


	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
	
	#endregion

	#region ReklamyAdmob

	/// <summary>
	/// Shows an interstitial on game-end counts 1, 5, 9 and so on (IleRazyEnd % 4 == 1). When no ad
	/// is loaded, it requests one instead.
	/// </summary>
	public void ReklamaNaKoniecG()
	{
		if(DataCR.instance.IleRazyEnd % 4 == 1 )
		{
			if(!DataCR.instance.RemoveAdds)
			{
				if(ReklamaGotowa)
				StartCoroutine(OdpalReklame());
				else
				{
					if(!DataCR.instance.RemoveAdds)
					AdMobAndroid.requestInterstitial ("YOUR_ADMOB_INTERSTITIAL_ID");
				}
			}
		}
	}

	/// <summary>
	/// Runs only before the first game end, while IleRazyEnd is below 1.
	/// </summary>
	public void ReklamaNaStart()
	{
			
			if(!DataCR.instance.RemoveAdds && ReklamaGotowa && DataCR.instance.IleRazyEnd <1)
			StartCoroutine(OdpalReklame());
	}

	/// <summary>
	/// Needs at least two game ends and a TimeOdReklamy of 2.5, which is 150 seconds since the last
	/// shown ad or reward.
	/// </summary>
	public void ReklamaPelnoEkrWGrze()
	{
		if(!DataCR.instance.RemoveAdds && ReklamaGotowa && DataCR.instance.IleRazyEnd > 1 && TimeOdReklamy >= 2.5f)
		 {
			StartCoroutine(OdpalReklame());
		 }
	}

	/// <summary>
	/// ReklamaGotowa is cleared before display, so no second call starts a show. The timer resets
	/// only if an ad was actually displayed. After 60 seconds, a new interstitial is requested
	/// unless one has arrived or ads were removed in the meantime.
	/// </summary>
	IEnumerator OdpalReklame()
	{
		ReklamaGotowa = false;
		
		var isReady = AdMobAndroid.isInterstitialReady();
		
		if (isReady)
		{
			AdMobAndroid.displayInterstitial();
			TimeOdReklamy =0;
		}
		
		
		yield return new WaitForSeconds(60);
		
		if(!DataCR.instance.RemoveAdds)
		{
		if(!ReklamaGotowa)
		AdMobAndroid.requestInterstitial ("YOUR_ADMOB_INTERSTITIAL_ID");
		}
	}



	public void AskeForRewardAds() 
	{
		AdMobAndroid.requestRewardBasedAd ("YOUR_ADMOB_REWARDED_ID");
	}

	public void ShowRewardsAdsAdmob() 
	{
		AdMobAndroid.showRewardBasedAd();
	}

	/// <summary>
	/// Returns whether a rewarded ad is loaded and can be shown.
	/// </summary>
	public bool CzyJestReardAds() 
	{
			return AdMobAndroid.isRewardBasedAdReady ();
	}

	void interstitialDismissingScreenEvent()
	{
		Debug.Log( "interstitialDismissingScreenEvent" );
	}
	
	
	void interstitialFailedToReceiveAdEvent( string error )
	{
		Debug.Log( "interstitialFailedToReceiveAdEvent: " + error );
	}
	
	
	void interstitialLeavingApplicationEvent()
	{
		Debug.Log( "interstitialLeavingApplicationEvent" );
	}
	
	
	void interstitialPresentingScreenEvent()
	{
		Debug.Log( "interstitialPresentingScreenEvent" );
	}
	
	
	/// <summary>
	/// This is the only place ReklamaGotowa becomes true.
	/// </summary>
	void interstitialReceivedAdEvent()
	{
		Debug.Log( "interstitialReceivedAdEvent" );
		ReklamaGotowa = true;
	}
	
	void rewardBasedAdReceivedEvent()
	{
		Debug.Log( "rewardBasedAdReceivedEvent" );
	}
	
	
	void rewardBasedAdFailedEvent( string error )
	{
		Debug.Log( "rewardBasedAdFailedEvent: " + error );
	}
	
	
	/// <summary>
	/// Sets Master.instance.OdrodzilSie whatever the type and amount are, resets the ad timer and
	/// loads the next rewarded ad.
	/// </summary>
	void rewardBasedAdRewardedUserEvent( string type, float amount )
	{
		Debug.Log( "rewardBasedAdRewardedUserEvent. type: " + type + ", amount: " + amount );
		Master.instance.OdrodzilSie=true;
		instance.TimeOdReklamy =0;
		AskeForRewardAds();
	}

	#endregion

	#region Alert Dialog
	
	/// <summary>
	/// The pressed button is identified by its label text, so both branches depend on Teksty[158]
	/// and Teksty[157] matching the labels the dialog was shown with.
	/// </summary>
	void alertButtonClickedEvent( string positiveButton )
	{
		Debug.Log( "alertButtonClickedEvent: " + positiveButton );
		
		if (positiveButton == ObiektyManager.instance.Teksty[158])
		{
					// The Teksty[158] button calls NadpiszLocalDate, unpauses a running game and
					// closes the OknoSkr window.
					DataCR.instance.NadpiszLocalDate();
					if(Master.instance.GameOn && Master.instance.Pauza)
					{Master.instance.Pauza=false;}
					Master.instance.OknoSkr.SkasujOkno();
		}
		
		if(positiveButton == ObiektyManager.instance.Teksty[157])
		{
					// The Teksty[157] button re-shows the store and end-screen objects, clears
					// both pause states, calls SkasujCloudDate and closes the window.
					if(Store.instance != null)
					{
						Store.instance.Tablice.gameObject.SetActive(true);
						Store.instance.Podstrony.gameObject.SetActive(true);
					}

					if(End.instance != null)
					{
						End.instance.NaliczanieObj.gameObject.SetActive(true);
					}

					Master.instance.PauzaBezOkna=false;


					if(Master.instance.Pauza)
					{Master.instance.Pauza = false;}

					DataCR.instance.SkasujCloudDate();

					if(Master.instance.GameOn && Master.instance.Pauza)
					{Master.instance.Pauza=false;}
					Master.instance.OknoSkr.SkasujOkno();

		}
	}
	
	
	void alertCancelledEvent()
	{
		Debug.Log( "alertCancelledEvent" );
	}
	
	
	void promptFinishedWithTextEvent( string param )
	{
		Debug.Log( "promptFinishedWithTextEvent: " + param );
	}
	
	
	void promptCancelledEvent()
	{
		Debug.Log( "promptCancelledEvent" );
	}
	
	#endregion
}
