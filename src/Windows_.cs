/*
 * Exposes a public SprawdzCzyTrial method with an empty body.
 */
using UnityEngine;

public class Windows_ : MonoBehaviour 
{

   public void SprawdzCzyTrial()
    {
    }
}
