/*
 * Pushes dynamic 2D bodies that enter this trigger away from a point 100 units below it.
 */
using UnityEngine;


public class TrigerBombaFiz : MonoBehaviour
{
	void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // Objects on layers 1, 10, 11, 12, 19 and 31 are ignored, as are bodies without a
        // Rigidbody2D, kinematic ones and those of mass 0.1 or less.
        if (other.gameObject.layer != 12 && other.gameObject.layer != 10 && other.gameObject.layer != 11 && other.gameObject.layer != 31 && other.gameObject.layer != 19 && other.gameObject.layer != 1)
        {
            if (other.GetComponent<Rigidbody2D>() != null && other.GetComponent<Rigidbody2D>().isKinematic == false && other.GetComponent<Rigidbody2D>().mass > 0.1f)
            {
                // The direction is normalised, so the impulse is always 170; an object 100 units
                // to the right at equal height gets about (120, 120).
                Vector2 kierunek = new Vector2(other.gameObject.transform.position.x, other.gameObject.transform.position.y) - new Vector2(this.transform.position.x, this.transform.position.y - 100);
                kierunek = new Vector2(kierunek.normalized.x, kierunek.normalized.y);
                other.gameObject.GetComponent<Rigidbody2D>().AddForce(kierunek * 170, ForceMode2D.Impulse);
            }
        }
    }
}
