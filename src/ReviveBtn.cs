/*
 * Revive button that pulses a heart every 0.6 s and, on click, either shows a rewarded ad or
 * spends coins. With UnityAds set, it calls UnityAds_Kontroler, or Android.instance when
 * Master.instance.AdmobRewards is true. Otherwise it charges 500 coins, refreshes the label, sets
 * OdrodzilSie and saves. If there are not enough coins, it plays an error and opens the no-money
 * window.
 */
using UnityEngine;
using System.Collections;

public class ReviveBtn : MonoBehaviour 
{	
	public bool UnityAds;

	public Transform Serce;
	public UISprite prel;
	GoTween Twen;
	void Start()
	{
		StartCoroutine(Anim());
	}

	void OnDisable()
	{
		Twen.destroy();
	}
	
	void OnClick()
	{
		if(UnityAds && UnityAds_Kontroler.instance != null)
		{
			if(!Master.instance.AdmobRewards)
				UnityAds_Kontroler.instance.ShowAds();
			else
				Android.instance.ShowRewardsAdsAdmob();
		}
		if(!UnityAds)
		{
			//sprawdz czy kaska jest
			if(DataCR.instance.TotalCoin >= 500)
			{
				//jak jest to wszystko ok
				DataCR.instance.TotalCoin -= 500;
				PlayerManager.instance.TotalCoinLabel.text = DataCR.instance.TotalCoin.ToString();
				AudioManager.instance.Audio2FromString("Cash", 1.0f, 1.0f);

				Master.instance.OdrodzilSie = true;
				DataCR.instance.SaveZmienne();
			}else
			{
				AudioManager.instance.Audio1FromString("Error", 1.0f, 1.0f);

				// Any window already open is removed first, so only the no-money window is shown.
				if(Master.instance.OknoSkr.OknoTemp != null)
				{
					Master.instance.OknoSkr.SkasujOkno();
				}
				Master.instance.OknoSkr.BrakKasyPodczGry();
			}
		}
	}

	IEnumerator Anim()
	{
		while(true)
		{
			Go.defaultEaseType = GoEaseType.ElasticPunch;
			Twen = Go.to(Serce, 0.5f, new GoTweenConfig().scale(new Vector3(40, 40, 40), false));
			AudioManager.instance.Audio1FromString("heartbeat", 1.0f, 1.0f);
			yield return new WaitForSeconds(0.6f);
		}
	}
}
