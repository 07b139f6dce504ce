/*
 * Places this object on an arc between two points: MoveObject interpolates linearly by fFraction
 * and adds sine bulges of fYFactor in y and fZFactor in z.
 */
using UnityEngine;

public class test2 : MonoBehaviour
{
    public float skala;
    public float fYFactor = 1.0f;
    public float fZFactor = 1.0f;


    void Start()
    {
        
    }

    void Update()
    {
    }
        
    void MoveObject(float fFraction, Vector3 v3StartPos, Vector3 v3EndPos)
    {
        Vector3 v3Travel = v3EndPos - v3StartPos;

        Vector3 v3NextPos = v3StartPos;

        v3NextPos.x += v3Travel.x * fFraction;
        // Sin(fFraction times pi) is 0 at both ends and 1 at 0.5, so fraction 0.5 with fYFactor 1
        // lands 1 unit above the midpoint.
        v3NextPos.y += v3Travel.y * fFraction + Mathf.Sin(fFraction * Mathf.PI) * fYFactor;
        v3NextPos.z += v3Travel.z * fFraction + Mathf.Sin(fFraction * Mathf.PI) * fZFactor;

        transform.position = v3NextPos;
    }

}
