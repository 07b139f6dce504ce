/*
 * Loops a promo animation: hidden for 0.6 s, shown for 5 s, then a Koniec crossfade and a restart.
 * On click it opens a store page, records the click in DataCR and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class ReklamaDh2 : MonoBehaviour {

	public Animator Anim;

	public bool BylKlikniety = false;

	void OnEnable()
	{
		StartCoroutine(Odliczaj());
	}

	void OnClick()
	{
		Application.OpenURL("market://details?id=com.evledor.dragonhills2");
		DataCR.instance.BylaReklamaDh2 = true;
		Destroy(gameObject);
	}

	IEnumerator Odliczaj()
	{
		while(true)
		{
			Anim.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.6f);

			Anim.gameObject.SetActive(true);
			yield return new WaitForSeconds(5.0f);
			Anim.CrossFade("Koniec", 0.03f, 0);
			yield return new WaitForSeconds(1.0f);
			Anim.Play("AnimDH2 0");
		}
	}
}
