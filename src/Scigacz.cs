/*
 * Homing mover: each physics step it turns its z rotation toward the target and moves forward
 * along its local x by Speed per second. It takes Master.instance.Player as its target whenever it
 * has none.
 */
using UnityEngine;

public class Scigacz : MonoBehaviour {

    public Transform target;
    Transform trans;
    public float Speed;

	void Start () {

        trans = transform;
        target = Master.instance.Player;
	}
	
	// Update is called once per frame
	void FixedUpdate () {

        if (Master.instance.Player != null)
        {
            if (target == null)
            {
                target = Master.instance.Player;
            }
        }


        if (target != null)
        {
            Vector3 dir = target.position - trans.position;
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            trans.eulerAngles = new Vector3(trans.eulerAngles.x, trans.eulerAngles.y, angle);

            trans.Translate(new Vector3(Speed * Time.deltaTime, 0, 0), Space.Self);
        }
	}
}
