/*
 * Colours a background element from GradientBackground's palettes and animates it when the
 * background changes. Rodzaj picks which palette arrays feed the fill, edge and object colours.
 * Each setter writes both its backing field and the material, sprite renderer or tk2d sprites.
 * StartKolor applies the palette at index WybraneTloId instantly. ZmieniamTlo, subscribed to the
 * GradientBackground.ZmieniamTlo event while enabled, tweens the same properties to a new index
 * with GoKit.
 */
using UnityEngine;

public class ColorTest : MonoBehaviour {

	public Color ColorFillT;

	/// <summary>
	/// The tweens in ZmieniamTlo address these properties by the strings "ColorFill", "ColorEdge",
	/// "ColorMgla" and "ColorObiekty", so renaming a property breaks its tween.
	/// </summary>
	public Color ColorFill
	{
		get{return ColorFillT;}
		set
		{
			ColorFillT = value;
			MatFill.color = value;
		}
	}

	public Color ColorEdgeT;
	public Color ColorEdge
	{
		get{return ColorEdgeT;}
		set
		{
			ColorEdgeT = value;
			MatEdger.color = value;
		}
	}

	public Color ColorMglaT;
	public Color ColorMgla
	{
		
		get
		{
			return ColorMglaT;
		}
		
		set
		{
			ColorMglaT = value;
			SpriteR.color = value;
		}
	}

	public Color ColorObiektyT;
	public Color ColorObiekty
	{		
		get
		{
			return ColorObiektyT;
		}
		
		set
		{
			ColorObiektyT = value;
			foreach(tk2dSprite SpriteRR in Obiekty)
			{
				SpriteRR.color = value;
			}
		}
	}

	public Material MatFill;
	public Material MatEdger;
	public int Rodzaj;

	public tk2dSprite[] Obiekty;
	public SpriteRenderer SpriteR;

	bool jesliNiePierwszyRaz;

	void OnEnable()
	{
		GradientBackground.ZmieniamTlo += ZmieniamTlo;

		// Start runs after the first OnEnable and fetches the materials before any colour is
		// applied, so the first apply happens there. On later re-enables the palette is reapplied
		// here at once, which picks up any background change made while the object was disabled
		// and unsubscribed.
		if(jesliNiePierwszyRaz)
		{
			StartKolor();
		}
	}
	void OnDisable()
	{
		GradientBackground.ZmieniamTlo -= ZmieniamTlo;
	}

	// Use this for initialization	
	void Start () 
	{
		if(SpriteR == null)
		{
			// Renderer.materials returns per-renderer instances, so colour changes affect only
			// this object. The second slot becomes the edge material only if it exists.
			if (GetComponent<Renderer>().materials.Length > 1 && GetComponent<Renderer>().materials[1] != null)
	            MatEdger = GetComponent<Renderer>().materials[1];
			MatFill = GetComponent<Renderer>().materials[0];
		}

		if(!jesliNiePierwszyRaz)
		{
			jesliNiePierwszyRaz = true;
			StartKolor();
		}
	}
	void StartKolor()
	{
		// For Rodzaj 0, only the fog sprite is coloured when SpriteR is set; otherwise fill, edge
		// and objects are. Rodzaj 3 and 4 set only the fill, and values outside 0 to 4 change
		// nothing.
		if(Rodzaj ==0)
		{
			if(SpriteR != null)
				ColorMgla = GradientBackground.instance.MglaKolor[GradientBackground.instance.WybraneTloId];
			else
			{
				ColorFill = GradientBackground.instance.KolPagurFill[GradientBackground.instance.WybraneTloId];
				ColorEdge = GradientBackground.instance.KolPagurEdge[GradientBackground.instance.WybraneTloId];
				ColorObiekty = GradientBackground.instance.KolPagurFill[GradientBackground.instance.WybraneTloId];
			}

		}
		if(Rodzaj == 1)
		{
			ColorFill = GradientBackground.instance.Plan1_Fill[GradientBackground.instance.WybraneTloId];
			ColorEdge = GradientBackground.instance.Plan1_Edge[GradientBackground.instance.WybraneTloId];
			ColorObiekty = GradientBackground.instance.Plan1_Edge[GradientBackground.instance.WybraneTloId];
		}
		if(Rodzaj == 2)
		{
			ColorFill = GradientBackground.instance.GorExtr_Fill[GradientBackground.instance.WybraneTloId];
			ColorEdge = GradientBackground.instance.GorExtr_Edge[GradientBackground.instance.WybraneTloId];
			ColorObiekty = GradientBackground.instance.Plan1_Edge[GradientBackground.instance.WybraneTloId];
		}
		if(Rodzaj == 3)
		{
			ColorFill = GradientBackground.instance.KolorPlan_Ost[GradientBackground.instance.WybraneTloId];
		}
		if(Rodzaj == 4)
		{
			ColorFill = GradientBackground.instance.Plan1_Fill[GradientBackground.instance.WybraneTloId];
		}

	}

	GoTween myTween;
	GoTween myTween2;
	void ZmieniamTlo(int ktore, float time)
	{
		// defaultEaseType is a static GoKit setting, so this changes the easing of every later
		// tween that does not set its own.
		Go.defaultEaseType = GoEaseType.QuadInOut;

		// Running tweens are destroyed first, so an older tween cannot keep writing the same
		// colour properties against the new target.
		if(myTween != null)
		{
			myTween.destroy();
		}	
		if(myTween2 != null)
		{
			myTween2.destroy();
		}	

		if(Rodzaj ==0)
		{
			if(SpriteR != null)
			{
				myTween2 = Go.to(this, time, new GoTweenConfig().colorProp("ColorMgla", GradientBackground.instance.MglaKolor[ktore]));
			}
			else
			{
				myTween = Go.to(this, time, new GoTweenConfig().colorProp("ColorFill", GradientBackground.instance.KolPagurFill[ktore]).colorProp("ColorEdge", GradientBackground.instance.KolPagurEdge[ktore]).colorProp("ColorObiekty", GradientBackground.instance.KolPagurFill[ktore]));
			}
		}

		if(Rodzaj ==1)
		{
			myTween = Go.to(this, time, new GoTweenConfig().colorProp("ColorFill", GradientBackground.instance.Plan1_Fill[ktore]).colorProp("ColorEdge", GradientBackground.instance.Plan1_Edge[ktore]).colorProp("ColorObiekty", GradientBackground.instance.Plan1_Edge[ktore]));
		}
		if(Rodzaj ==2)
		{
			myTween = Go.to(this, time, new GoTweenConfig().colorProp("ColorFill", GradientBackground.instance.GorExtr_Fill[ktore]).colorProp("ColorEdge", GradientBackground.instance.GorExtr_Edge[ktore]).colorProp("ColorObiekty", GradientBackground.instance.Plan1_Edge[ktore]));
		}
		if(Rodzaj ==3)
		{
			myTween = Go.to(this, time, new GoTweenConfig().colorProp("ColorFill", GradientBackground.instance.KolorPlan_Ost[ktore]));
		}
		if(Rodzaj ==4)
		{
			myTween = Go.to(this, time, new GoTweenConfig().colorProp("ColorFill", GradientBackground.instance.Plan1_Fill[ktore]));
		}
	}
}
