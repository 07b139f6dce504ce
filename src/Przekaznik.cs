/*
 * Forwards Atak and AtakLucznik to the assigned Wrog when one is set; SkasujRyc and SmiejSie do
 * nothing.
 */
using UnityEngine;


public class Przekaznik : MonoBehaviour {

public Wrog WrogSkr;


	// Use this for initialization
	void Start () {
	
	}



	public void Atak()
	{

		if (WrogSkr != null) {
			
			WrogSkr.Atak();
		}


	}


	public void AtakLucznik()
	{
		if (WrogSkr != null) {

						WrogSkr.AtakLucznik ();
				}


	}

	public void SkasujRyc()
	{


	


	}

	public void SmiejSie()
	{

	}




}
