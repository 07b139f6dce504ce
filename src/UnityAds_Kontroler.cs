using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds_Kontroler : MonoBehaviour
{
   public  static UnityAds_Kontroler instance;
public bool BylaReklama;
#if UNITY_ANDROID
   public string gameID = "YOUR_ANDROID_GAME_ID";
    #else
    public string gameID = "YOUR_IOS_GAME_ID";
    #endif
	
	void Awake()
    {
   BylaReklama= false;
        instance=this;
		Initialize();
	}
	
	public void Initialize()
    {
		Advertisement.Initialize(gameID);
	}
	
	public void ShowAds()
    {
		if(Advertisement.IsReady("rewardedVideoZone"))
        {
			ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
           BylaReklama = true;
			Advertisement.Show("rewardedVideoZone",options);
        }
	}
	//--------------Reklama Podwajacza
	public bool CzyJestReklamaPodwajacza()
    {return Advertisement.IsReady("podwajacz");}

	public void ShowAdsPodwajacz()
    { Android.instance.TimeOdReklamy=0;
		if(Advertisement.IsReady("podwajacz"))
        {
			ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResultPodwajacz;
            BylaReklama = true;
			Advertisement.Show("podwajacz",options);
        }
	}

	public void ShowAdsNormalne()
    {
		if(Advertisement.IsReady("defaultZone"))
        {
			Advertisement.Show("defaultZone");
        }
	}
	
	void HandleShowResultPodwajacz(ShowResult result)
    {
		switch(result)
        {
		case ShowResult.Finished:
			Debug.Log ("Ad Finished. Rewarding player...");
      if(End.instance!=null)    {  End.instance.BylPodwajacz();         }
                    Android.instance.TimeOdReklamy=0;
			break;
		case ShowResult.Skipped:

			Debug.Log ("Ad skipped. Son, I am dissapointed in you");
			AudioManager.instance.Audio1FromString("Error",1f,1f);
			break;
		case ShowResult.Failed:
			Debug.Log ("I swear this has never happened to me before");
			AudioManager.instance.Audio1FromString ("Error",1f,1f);
			break;
		}
	}
	
	void HandleShowResult(ShowResult result)
    {
		switch(result)
        {
			case ShowResult.Finished:
			Debug.Log ("Ad Finished. Rewarding player...");
            Master.instance.OdrodzilSie = true;
                        Android.instance.TimeOdReklamy=0;
           BylaReklama= false;
			break;
			case ShowResult.Skipped:
           BylaReklama= false;
			Debug.Log ("Ad skipped. Son, I am dissapointed in you");
            AudioManager.instance.Audio1FromString("Error",1f,1f);

			break;
			case ShowResult.Failed:
           BylaReklama= false;
			Debug.Log ("I swear this has never happened to me before");
            AudioManager.instance.Audio1FromString("Error",1f,1f);
			break;
		}
	}
}
