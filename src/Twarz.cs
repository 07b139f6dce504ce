/*
 * Shows one mouth and one eye variant by index: the matching entry in UstaZestaw or OczyZestaw is
 * activated and the rest are deactivated.
 */
using UnityEngine;

public class Twarz : MonoBehaviour {
  public  GameObject[] UstaZestaw;
    
    public GameObject[] OczyZestaw;
	void Start ()
    {
        
	
	}

    /// <summary>
    /// An index outside the array leaves every mouth inactive; the chosen mouth is also printed
    /// with its name.
    /// </summary>
    void MinaUsta(int Usta)
    {
        for (int i=0; i<UstaZestaw.Length; i++)
        {
           if (i==Usta)
            {
               UstaZestaw[i].SetActive(true);
                print("MinaUsta"+Usta+UstaZestaw[i].name);
            }
           else
           {
               UstaZestaw[i].SetActive(false);
           }
        }
    }

    void MinaOczy(int Oczy)
    {
        for (int i = 0; i < OczyZestaw.Length; i++)
        {
            if (i == Oczy)
            {
                OczyZestaw[i].SetActive(true);
            }
            else
            {
                OczyZestaw[i].SetActive(false);
            }
        }
    }
}
