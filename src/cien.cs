/*
 * While enabled, registers its sprite in Master.instance.CienObj and tints it with the selected
 * background's Plan1_Fill colour, skipping both when Master.instance is null.
 */
using UnityEngine;

public class cien : MonoBehaviour
{
	public Transform trans;
	public tk2dSprite kolor;
	
	void OnEnable(){
	if(Master.instance!=null){
	Master.instance.CienObj.Add(kolor);
	kolor.color = GradientBackground.instance.Plan1_Fill[GradientBackground.instance.WybraneTloId];
	}
	}
	void OnDisable(){
	if(Master.instance!=null){
	Master.instance.CienObj.Remove(kolor);
	}
	
	}
}
