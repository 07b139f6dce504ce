/*
 * Opens popup windows by loading a prefab from Resources, parenting it under Master's center
 * anchor and centering it. Most windows grow from 0.01 to full scale with an elastic tween over
 * 0.8 s; the in-game variants appear at full size at once. OknoTemp holds only the most recently
 * opened window, and SkasujOkno shrinks that one over 0.2 s before Koniec destroys it and frees
 * memory. Some openers also set Master's pause flags.
 */
using UnityEngine;

public class Okna : MonoBehaviour {

	public GameObject OknoTemp;



	public void OtworzOknoResetData () {
		GameObject Okno = Resources.Load("Prefab/WindowResetD", typeof(GameObject)) as GameObject;
		OknoTemp = Instantiate(Okno);
		// Setting parent keeps the world transform, so the local scale and position are set after
		// it to get a known size and the anchor's center.
		OknoTemp.transform.parent = Master.instance.AnchorCenter.transform;
		OknoTemp.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		OknoTemp.transform.localPosition = new Vector3(0, 0, 0);

		// Go.defaultEaseType is shared by all tweens, so it is set right before each Go.to that
		// should use it.
		Go.defaultEaseType = GoEaseType.ElasticOut;
		Go.to(OknoTemp.transform , 0.8f , new GoTweenConfig().scale(new Vector3(1,1,1)));
	}

	public void OtworzOknoExit () {
		GameObject Okno = Resources.Load("Prefab/WindowExit", typeof(GameObject)) as GameObject;
		OknoTemp = Instantiate(Okno);
		OknoTemp.transform.parent = Master.instance.AnchorCenter.transform;
		OknoTemp.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		OknoTemp.transform.localPosition = new Vector3(0, 0, 0);

		Go.defaultEaseType = GoEaseType.ElasticOut;
		Go.to(OknoTemp.transform , 0.8f , new GoTweenConfig().scale(new Vector3(1,1,1)));
	}

	public void OtworzCloudOkno () {
		GameObject Okno = Resources.Load("Prefab/WindowCloudAnd", typeof(GameObject)) as GameObject;
		OknoTemp = Instantiate(Okno);
		OknoTemp.transform.parent = Master.instance.AnchorCenter.transform;
		OknoTemp.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		OknoTemp.transform.localPosition = new Vector3(0, 0, 0);

		Go.defaultEaseType = GoEaseType.ElasticOut;
		Go.to(OknoTemp.transform , 0.8f , new GoTweenConfig().scale(new Vector3(1,1,1)));
	}

	public void OtworzCloudOknoPodczGry () {
		GameObject Okno = Resources.Load("Prefab/WindowCloudAnd", typeof(GameObject)) as GameObject;
		OknoTemp = Instantiate(Okno);
		OknoTemp.transform.parent = Master.instance.AnchorCenter.transform;
		OknoTemp.transform.localScale = new Vector3(1f, 1f, 1f);
		OknoTemp.transform.localPosition = new Vector3(0, 0, 0);
	}

		/// <summary>
		/// Pauses through Master's PauzaBezOkna and Pauza flags before showing the window, which is
		/// placed at full size without a tween.
		/// </summary>
		public void BrakKasyPodczGry () {
			
			Master.instance.PauzaBezOkna = true;
			Master.instance.Pauza = true;
			
		
			
			GameObject Okno = Resources.Load("Prefab/WindBrakKasy__", typeof(GameObject)) as GameObject;
			OknoTemp = Instantiate(Okno);
			OknoTemp.transform.parent = Master.instance.AnchorCenter.transform;
			OknoTemp.transform.localScale = new Vector3(1f, 1f, 1f);
			OknoTemp.transform.localPosition = new Vector3(0, 0, 0);
	}

	
	public void OknoLanguafe () {
		GameObject Okno = Resources.Load("Prefab/LangWindow", typeof(GameObject)) as GameObject;
		OknoTemp = Instantiate(Okno);
		OknoTemp.transform.parent = Master.instance.AnchorCenter.transform;
		OknoTemp.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		OknoTemp.transform.localPosition = new Vector3(0, 0, 0);

		Go.defaultEaseType = GoEaseType.ElasticOut;
		Go.to(OknoTemp.transform , 0.8f , new GoTweenConfig().scale(new Vector3(1,1,1)));
	}
	
	public void OknoZaMaloKasy () {
		GameObject Okno = Resources.Load("Prefab/WindowBrakKasy", typeof(GameObject)) as GameObject;
		OknoTemp = Instantiate(Okno);
		OknoTemp.transform.parent = Master.instance.AnchorCenter.transform;
		OknoTemp.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		OknoTemp.transform.localPosition = new Vector3(0, 0, 0);
		Go.defaultEaseType = GoEaseType.ElasticOut;
		Go.to(OknoTemp.transform , 0.8f , new GoTweenConfig().scale(new Vector3(1,1,1)));
	}
	
	public void OknoWinBuyFull () {
		if (Store.instance != null) {
			Store.instance.Tablice.gameObject.SetActive(false);    
			Store.instance.Podstrony.gameObject.SetActive(false);
		}
		
		if ( End.instance != null ) {
			End.instance.NaliczanieObj.gameObject.SetActive(false);    
			
		}
		
		
		// Pauses only a running, unpaused game; an already paused game keeps its existing flags.
		if (Master.instance.GameOn && ! Master.instance.Pauza) {
			Master.instance.PauzaBezOkna = true;
			Master.instance.Pauza = true;
		}
		
		GameObject Okno = Resources.Load("Prefab/WindowBuyFullVersion", typeof(GameObject)) as GameObject;
		OknoTemp = Instantiate(Okno);
		OknoTemp.transform.parent = Master.instance.AnchorCenter.transform;
		OknoTemp.transform.localPosition = new Vector3(0, 0, 0);
		
		// A game paused just above and one already paused both show the window at full size at
		// once; otherwise it gets the elastic grow.
		if (Master.instance.Pauza) {
			OknoTemp.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else {
			OknoTemp.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			Go.defaultEaseType = GoEaseType.ElasticOut;
			Go.to(OknoTemp.transform , 0.8f , new GoTweenConfig().scale(new Vector3(1,1,1)));
		}
		
	}


	public void SkasujOkno  () {
		
			// Does nothing if no window has been opened; each new window replaces OknoTemp, so
			// earlier ones are not closed here.
			if (OknoTemp != null) {

					// Captured in a local so the completion callback destroys this window even if
					// another opens during the 0.2 s shrink.
					Transform Temp = OknoTemp.transform;
					
					
					Go.defaultEaseType = GoEaseType.QuadInOut;
					Go.to(Temp , 0.2f , new GoTweenConfig().scale(new Vector3(0.01f,0.01f,0.01f)).onComplete(c => Koniec(Temp.gameObject)));
					
			}
		
	}

	void Koniec (GameObject obi) {
		Destroy(obi);
		// Unloads Resources assets with no remaining references and forces a full garbage
		// collection after each window closes.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

}
