using UnityEngine;

/// <summary>
/// Second trigger for layers 12 and 10 that only sets or clears the camera's water flags; it moves
/// nothing.
/// </summary>
public class woda_up : MonoBehaviour {

    public Woda WodaSkr;

    // Use this for initialization
    void Start () {
	
	}
	
	private void OnTriggerEnter2D(Collider2D other){
		
		if (other.gameObject.layer == 12 || other.gameObject.layer == 10) {

			Camera_T.instance.Wwodzie = true;
			Camera_T.instance.wycentrujKAm = true;
			
		}//if player
	}//trigger enter
	
	private void OnTriggerExit2D(Collider2D other){
		
		if (other.gameObject.layer == 12 || other.gameObject.layer == 10) {
            
			Camera_T.instance.Wwodzie = false;
			Camera_T.instance.wycentrujKAm = false;
            
		}//if player
	}//trigger exit

}//class
