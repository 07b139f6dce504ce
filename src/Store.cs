/*
 * Singleton for the store's side buttons. Start moves OrginRight and OrginLeft under Master's
 * anchors at scale 40. Play slides BtnR and BtnL in to local zero, and Exit slides them out to x
 * 400 and -400. Both first call KAsujTweeny, which destroys any earlier tweens before new ones go
 * into the two-slot Tweens array. Kasuj destroys both origins.
 */
using UnityEngine;
using System.Collections.Generic;

public class Store : MonoBehaviour {

	public static Store instance;

	public Transform OrginRight;

	public Transform OrginLeft;

	public Transform BtnR;

	public Transform BtnL;

	public BtnNext ButonL;

	public BtnNext ButonR;

	public List<UIToggle> Kategorie;

	public GameObject UpgradeObj;

	public GameObject[] UpgradePrel;

	public UILabel Title;

	public UILabel Opis;

	public GameObject BtnEquip;

	public UILabel PriceLabel;

	public GameObject BtnBuy;

	public GameObject[] Fistaszki;

	public UILabel RodzajLabel;

	public GameObject Klodka;

	public UILabel JakiLewelExpWymag;

	public btn_Equip BtnEquipSkr;

	public btnBuy BtnbtnBuySkr;

	public UILabel IloscLabel;

	public List<UILabel> DostepneWKat;

	public GameObject DostepneBuyBtn;

	public GameObject Tablice;

	public GameObject Podstrony;

	void Awake(){
		instance = this;
	}
	/// <summary>
	/// Created on first use in KAsujTweeny, which Play and Exit call before writing slots 0 and 1.
	/// </summary>
	GoTween [] Tweens;
	void Start () {
		instance = this;
		OrginRight.transform.parent = Master.instance.AnchorRight.transform;
		OrginRight.localScale = new Vector3(40, 40, 40);
		OrginRight.transform.localPosition = new Vector3(0, 0, 0);

		OrginLeft.transform.parent = Master.instance.AnchorLeft.transform;
		OrginLeft.localScale = new Vector3(40, 40, 40);
		OrginLeft.transform.localPosition = new Vector3(0, 0, 0);
	}

	public void Play(){
		KAsujTweeny();

		OrginRight.transform.localPosition = new Vector3(0,0,0);
		OrginLeft.transform.localPosition = new Vector3(0,0,0);

		// defaultEaseType is a global setting, so it is set right before each Go.to to give that
		// tween QuadOut.
		Go.defaultEaseType = GoEaseType.QuadOut;
		// Slides in over 0.25 s after a 0.1 s delay.
		Tweens[0] = Go.to(BtnR, 0.25f, new GoTweenConfig().localPosition(new Vector3(0, 0, 0)).setDelay(0.1f));
		
		Go.defaultEaseType = GoEaseType.QuadOut;
		Tweens[1] = Go.to(BtnL, 0.25f, new GoTweenConfig().localPosition(new Vector3(0, 0, 0)).setDelay(0.1f));
	}

	public void Exit(){
		KAsujTweeny();
		Go.defaultEaseType = GoEaseType.QuadOut;
		// Slides out faster (0.15 s) and with no delay.
		Tweens[0] = Go.to(BtnR, 0.15f, new GoTweenConfig().localPosition(new Vector3(400, 0, 0)));
		
		Go.defaultEaseType = GoEaseType.QuadOut;
		Tweens[1] = Go.to(BtnL, 0.15f, new GoTweenConfig().localPosition(new Vector3(-400, 0, 0)));
	}

	void KAsujTweeny(){
		if (Tweens == null){
			Tweens = new GoTween[2];
		}
		
		foreach (GoTween Tween in Tweens){
			if (Tween != null){
				Tween.destroy();
			}
			Go.removeTween(Tween);
		}
	}

	public List<Strona> StonySkr;
	public void Kasuj(){
		Destroy(OrginRight.gameObject);
		Destroy(OrginLeft.gameObject);
	}
}
