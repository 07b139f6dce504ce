/*
 * On each enable, fills the three labels from DataCR's current message texts.
 */
using UnityEngine;

public class OpisCloud : MonoBehaviour {

	public UILabel OpisLabelL;
	public UILabel OpisCloudL;
	public UILabel OpisLocalL;
	
	void OnEnable () {
		OpisLabelL.text = DataCR.instance.Mesage;
		OpisCloudL.text = DataCR.instance.CloudMesage;
		OpisLocalL.text = DataCR.instance.LocalMesage;
	}
}
