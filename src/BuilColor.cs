/*
 * Tints building, window and glow sprites with the palette entry of the current background, and
 * tweens them to a new entry whenever the background-change event fires. Each color property
 * setter stores the value and pushes it to its renderers, so the tween drives the setters by name
 * on every step. The first coloring waits for Start; later enables reapply it straight away
 * because the flag is then set.
 */
using UnityEngine;

public class BuilColor : MonoBehaviour {

	public tk2dSprite[] SprajtyBuild;
	public tk2dSprite[] SprajtyOkno;
	public tk2dSprite[] SprajtyGlow;
	public SpriteRenderer[] SprRend;
	public SVGImporter.SVGRenderer[] SVGRend;


	public Color ColorFillT = Color.black;
	public Color ColorOknoT = Color.black;
	public Color ColorGlowT = Color.black;
	private GoTween myTween;
	private bool jesliNiePierwszyRaz;

	public Color ColorFill {
		get{return ColorFillT;}
		set{ColorFillT = value;

			foreach (tk2dSprite a in SprajtyBuild) {
				a.color = value;
			}
			// The tk2d arrays are iterated without a null check, while the SpriteRenderer and SVG
			// arrays are skipped when unassigned.
			if(SprRend != null){
				foreach(SpriteRenderer a in SprRend){
					a.color = value;
				}
			}
			if(SVGRend != null){
				foreach(SVGImporter.SVGRenderer a in SVGRend){
					a.color = value;
				}
			}
		}
	}
	
	public Color ColorOkno {
		get{return ColorOknoT;}
		set{ColorOknoT = value;
			foreach (tk2dSprite a in SprajtyOkno) {
				a.color = value;
			}
		}
	}

	public Color ColorGlow {
		get{return ColorGlowT;}
		set{ColorGlowT = value;
			foreach (tk2dSprite a in SprajtyGlow) {
				a.color = value;
			}
		}
	}

	void OnEnable(){
		GradientBackground.ZmieniamTlo += ZmieniamTlo;
		if(jesliNiePierwszyRaz){
			StartKolor();
		}
	}

	void OnDisable(){
		GradientBackground.ZmieniamTlo -= ZmieniamTlo;
	}

	void Start () {
		if(!jesliNiePierwszyRaz){
			jesliNiePierwszyRaz = true;
			StartKolor();
		}
	}

	void StartKolor () {
		ColorFill = GradientBackground.instance.KolBuilds[GradientBackground.instance.WybraneTloId];
		ColorOkno = GradientBackground.instance.KolOkien[GradientBackground.instance.WybraneTloId];
		ColorGlow = GradientBackground.instance.KolGlow[GradientBackground.instance.WybraneTloId];
	}

	private void ZmieniamTlo (int ktore, float time) {
		Go.defaultEaseType = GoEaseType.QuadInOut;
		// A running tween is destroyed first so two tweens never drive the same three properties
		// at once.
		if(myTween != null){
			myTween.destroy();
		}
		myTween = Go.to(this, time, new GoTweenConfig().colorProp("ColorFill", GradientBackground.instance.KolBuilds[ktore], false).colorProp("ColorOkno", GradientBackground.instance.KolOkien[ktore], false).colorProp("ColorGlow", GradientBackground.instance.KolGlow[ktore], false));
	}
}
