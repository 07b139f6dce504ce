/*
 * Records Target's starting local rotation and sets Rig moving right at 2 units per second every
 * physics step.
 */
using UnityEngine;

public class testFizyki : MonoBehaviour
{
    public Transform Target;
    public Quaternion initialRotation;
    public HingeJoint2D Joinnnnt;
    public Rigidbody2D Rig;

    void Start()
    {
        initialRotation = Target.localRotation;
    }

    void FixedUpdate()
    {
        Rig.velocity = new Vector2(2, 0);
    }
}
