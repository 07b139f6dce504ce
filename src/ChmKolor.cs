/*
 * Keeps a group of tk2d sprites tinted with the cloud colour of the selected background, and
 * tweens them to a new colour whenever GradientBackground raises ZmieniamTlo.
 */
using UnityEngine;

public class ChmKolor : MonoBehaviour {

	
	public Color ColorFillT;
	/// <summary>
	/// Setting ColorFill recolours every sprite, which is why the Go tween animates the property by
	/// name.
	/// </summary>
	public Color ColorFill
	{
		set{
			ColorFillT = value;
			foreach(tk2dSprite Sprajt in Sprajty){
				Sprajt.color = value;	
			}
			
		}
		get{
			return ColorFillT;
		}
	}
	void OnEnable(){
		GradientBackground.ZmieniamTlo+=ZmieniamTlo;
		StartKolor();
		
	}
	void OnDisable(){
		GradientBackground.ZmieniamTlo-=ZmieniamTlo;	
	}
	void StartKolor(){
		ColorFill = GradientBackground.instance.KolChmury[GradientBackground.instance.WybraneTloId];
	}
	GoTween myTween;
	void ZmieniamTlo(int ktore,float time){
		Go.defaultEaseType = GoEaseType.QuadInOut;
		// Any running tween is destroyed first, so two tweens never fight over ColorFill.
		if(myTween != null)
			myTween.destroy();
		myTween = Go.to(this,time,new GoTweenConfig().colorProp("ColorFill",GradientBackground.instance.KolChmury[ktore]) );
	}
	public tk2dSprite[] Sprajty;
}
