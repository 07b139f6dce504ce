/*
 * One swipeable page of store items. Setting idStr prepares that item, tweens the page to x =
 * -id*500, and plays a door sound when the value changes. OnEnable points Store's arrow buttons at
 * this page, subscribes to EasyTouch swipes and touch-ups and reapplies the saved index; OnDisable
 * unsubscribes. Each swipe moves at most one item until the next touch-up, and the arrows fade to
 * 0.2 alpha at either end.
 */
using UnityEngine;
using System.Collections.Generic;

public class Strona : MonoBehaviour {

	public List<ItemStore> ItemsSkr;

	public int idStrTemp;
	private bool bylSwipe;
	private bool usunietyPierwszy;

	public int idStr{
		get{
			return idStrTemp;
		}
		set{
			if (idStrTemp != value)
				AudioManager.instance.Audio1FromString("DOOR", 1, 1);

			idStrTemp = value;
			AnimujKarte(idStrTemp);
		}
	}

	public bool Bank;

	void OnEnable(){
		Store.instance.ButonL.StronaSkr = this;
		Store.instance.ButonR.StronaSkr = this;

		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_TouchUp += On_TouchUp;
		// On a Bank page outside Android the first item is destroyed and the next one is moved to
		// x 0 to take its slot, once per page (usunietyPierwszy), not on every enable.
		if (Bank && !Master.instance.Androidd && ItemsSkr.Count > 1 && !usunietyPierwszy){
			Destroy(ItemsSkr[0].gameObject);
			ItemsSkr.RemoveAt(0);
			usunietyPierwszy = true;
			ItemsSkr[0].transform.localPosition = new Vector3(0,ItemsSkr[0].transform.localPosition.y, ItemsSkr[0].transform.localPosition.z);
			ItemsSkr[0].gameObject.SetActive(true);
		}

		PlayerManager.instance.OdswiezDostepneProdukty();

		// Assigning the value to itself runs the setter without the sound, so the current item is
		// prepared and animated again.
		idStr = idStrTemp;
		UpdateKolorowBut();
	}
	

	void Start () {
	
	}

	void OnDisable(){
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	void On_Swipe( Gesture gesture ){
		// bylSwipe blocks repeated page turns from one continuous swipe; On_TouchUp clears it.
		if (gesture.swipe == EasyTouch.SwipeType.Right && bylSwipe == false){
			Back();
			bylSwipe = true;
		}
		if (gesture.swipe == EasyTouch.SwipeType.Left && bylSwipe == false){
			Next();
			bylSwipe = true;
		}
	}

	void On_TouchUp( Gesture gesture ){
		bylSwipe = false;
	}

	public void Next(){
		// Clamped to the last index; at the end only the arrow colours are refreshed.
		if (idStr < ItemsSkr.Count - 1){
			AudioManager.instance.Audio1FromString("Whoosh", 1, 1);
			idStr ++;
		}
		UpdateKolorowBut();
	}
	public void Back(){
		if (idStr > 0){
			AudioManager.instance.Audio1FromString("Whoosh", 1, 1);
			idStr --;
		}
		UpdateKolorowBut();
	}

	private void UpdateKolorowBut(){
		if (idStr == 0){
			Store.instance.ButonL.Sprajt.color = new Color(1, 1, 1, 0.2f);
			Store.instance.ButonR.Sprajt.color = new Color(1, 1, 1, 1);
		}else if (idStr == ItemsSkr.Count - 1){
			Store.instance.ButonL.Sprajt.color = new Color(1, 1, 1, 1);
			Store.instance.ButonR.Sprajt.color = new Color(1, 1, 1, 0.2f);
		}else if (idStr > 0 && idStr < ItemsSkr.Count-1){
			Store.instance.ButonL.Sprajt.color = new Color(1, 1, 1, 1);
			Store.instance.ButonR.Sprajt.color = new Color(1, 1, 1, 1);
		}
		// With one item the index is both first and last, so both arrows are faded, overriding the
		// first branch.
		if (idStr == 0 && idStr == ItemsSkr.Count - 1){
			Store.instance.ButonL.Sprajt.color = new Color(1, 1, 1, 0.2f);
			Store.instance.ButonR.Sprajt.color = new Color(1, 1, 1, 0.2f);
		}
	}

	GoTween Anim;
	GoTween Anim2;
	private void AnimujKarte(int id){
		ItemsSkr[id].StartSetup();
		ItemsSkr[id].SetButtons();

		if (Anim != null){
			Anim.destroy();
		}
		if (Anim2 != null){
			Anim2.destroy();
		}
		ItemsSkr[id].gameObject.SetActive(true);


		// For example, id 2 moves the page to x -1000, bringing that item's 500-wide slot into
		// view.
		float pozycjaX = -id*500;

		Go.defaultEaseType = GoEaseType.ElasticOut;
		Anim = Go.to(transform, 1.5f, new GoTweenConfig().localPosition(new Vector3(pozycjaX, 0, 0)));

		Go.defaultEaseType = GoEaseType.Linear;
		// A 0.25 s tween with no properties acts as a timer for NaKoniec. It is destroyed on the
		// next change, so an earlier index cannot hide the new item.
		Anim2 = Go.to(transform, 0.25f, new GoTweenConfig().onComplete(d=>NaKoniec(id)));
	}

	/// <summary>
	/// Deactivates every item except the one at id.
	/// </summary>
	private void NaKoniec(int id){
		int i = 0;
		foreach (ItemStore Item in ItemsSkr){
			if (i == id){
				i++;
				continue;
			}
			Item.gameObject.SetActive(false);
			i++;
		}
	}
}
