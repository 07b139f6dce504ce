/*
 * The trigger handler tests for layer 27 but takes no action.
 */
using UnityEngine;

public class TrigerMiecz : MonoBehaviour {


    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 27)
        {
        }
    }
}
