/*
 * Every physics step sets the horizontal velocity to 200 and keeps the vertical velocity.
 */
using UnityEngine;

public class velSkasuj : MonoBehaviour {

	void Start ()
    {
	
	}
    void FixedUpdate()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(200, GetComponent<Rigidbody2D>().velocity.y);
    }
}
