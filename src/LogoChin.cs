/*
 * Shows a prefab logo instead of this object's own renderer when DataCR.instance.JakiJezyk is 5 or
 * 6. Any other value shows the renderer. The check runs on enable and again on every
 * ObiektyManager.FontCheck event, and OnDisable removes that handler.
 */
using UnityEngine;

public class LogoChin : MonoBehaviour {

	public GameObject ZespaLogo;

	void OnEnable()
	{
		if (ObiektyManager.instance != null)
			WczytajLogo ();

		ObiektyManager.FontCheck += Setup;
	}

	void OnDisable()
	{
		ObiektyManager.FontCheck -= Setup;
	}

	void Setup()
	{
		WczytajLogo ();
	}

	void WczytajLogo()
	{
		// Without DataCR.instance the current logo state is left as it is.
		if (DataCR.instance != null) {
			
			if (DataCR.instance.JakiJezyk == 5) {

				// Destroys the previous instance first so repeated FontCheck events do not stack
				// logos.
				KasujStart ();
				GameObject wczytanie = Resources.Load ("Prefab/LogoT_P", typeof(GameObject)) as GameObject;
				ZespaLogo = Instantiate (wczytanie, transform.position, transform.rotation);

				ZespaLogo.transform.parent = transform;
				GetComponent<Renderer> ().enabled = false;

			} else if (DataCR.instance.JakiJezyk == 6) {

				KasujStart ();

				GameObject wczytanie = Resources.Load ("Prefab/LogoS_P", typeof(GameObject)) as GameObject;
				ZespaLogo = Instantiate (wczytanie , transform.position, transform.rotation);

				ZespaLogo.transform.parent = transform;
				GetComponent<Renderer> ().enabled = false;

			} else if (DataCR.instance.JakiJezyk != 5 && DataCR.instance.JakiJezyk != 6) {

				GetComponent<Renderer> ().enabled = true;
				KasujStart ();
			}
		}
	}

	void KasujStart()
	{
		if (ZespaLogo != null) {
			
			Destroy (ZespaLogo);
		}
	}
}
