/*
 * Animates a lava terrain by moving Gora and Dol back and forth between their start and finish
 * heights with SmoothDamp. After each frame their y values are copied into the Ferr2D path
 * vertices and the mesh is rebuilt. Each leg ends when Gora arrives, and then Kierunek flips.
 */
using UnityEngine;
using System.Collections;

public class Rzezba : MonoBehaviour
{

    public Ferr2DT_PathTerrain TerenLawa;
    public Transform Gora;
    public Transform Dol;

    public float GoraStart;
    public float GoraFinish;
    public float DolStart;
    public float DolFinish;

    /// <summary>
    /// SmoothDamp velocity state, carried over between legs rather than reset.
    /// </summary>
    float Vel;
    public float GoraS;
    float Vel2;
    public float DolS;

    public float Przerwa;

    public float OffsetStart;

    /// <summary>
    /// SmoothDamp smooth time in seconds; larger values make each leg slower.
    /// </summary>
    public float Speed = 0.5F;
    public int Kierunek = 1;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Przesuwaj());
    }

    private void TerenUpdate()
    {
        // Vertices 1 and 2 follow Gora, and 0 and 3 follow Dol. Build(true) regenerates the
        // terrain from the updated path.
        TerenLawa.Path.pathVerts[2] = new Vector2(TerenLawa.Path.pathVerts[2].x, Gora.localPosition.y);
        TerenLawa.Path.pathVerts[1] = new Vector2(TerenLawa.Path.pathVerts[1].x, Gora.localPosition.y);

        TerenLawa.Path.pathVerts[0] = new Vector2(TerenLawa.Path.pathVerts[0].x, Dol.localPosition.y);
        TerenLawa.Path.pathVerts[3] = new Vector2(TerenLawa.Path.pathVerts[3].x, Dol.localPosition.y);

        TerenLawa.Build(true);
    }

    IEnumerator Przesuwaj()
    {
        yield return new WaitForSeconds(OffsetStart);

        while (true)
        {
            if (Kierunek == 1)
            {
                // Each leg restarts the damped values from that leg's starting heights.
                GoraS = GoraStart;
                DolS = DolStart;

                // Only Gora ends the leg: it stops when Gora's y rounds exactly to GoraFinish, for
                // example 119.6 for 120. Dol may still be short of DolFinish at that point.
                while (Mathf.Round(Gora.localPosition.y) != GoraFinish)
                {
                    GoraS = Mathf.SmoothDamp(GoraS, GoraFinish, ref Vel, Speed);
                    Gora.localPosition = new Vector3(Gora.localPosition.x, GoraS, Gora.localPosition.z);

                    DolS = Mathf.SmoothDamp(DolS, DolFinish, ref Vel2, Speed);
                    Dol.localPosition = new Vector3(Dol.localPosition.x, DolS, Dol.localPosition.z);

                    // TerenUpdate runs after the end-of-frame wait, so each rendered frame shows
                    // the moved transforms with the previous mesh.
                    yield return new WaitForEndOfFrame();
                    TerenUpdate();
                }
            }

            if (Kierunek == -1)
            {
                GoraS = GoraFinish;
                DolS = DolFinish;

                while (Mathf.Round(Gora.localPosition.y) != GoraStart)
                {
                    GoraS = Mathf.SmoothDamp(GoraS, GoraStart, ref Vel, Speed);
                    Gora.localPosition = new Vector3(Gora.localPosition.x, GoraS, Gora.localPosition.z);

                    DolS = Mathf.SmoothDamp(DolS, DolStart, ref Vel2, Speed);
                    Dol.localPosition = new Vector3(Dol.localPosition.x, DolS, Dol.localPosition.z);

                    yield return new WaitForEndOfFrame();
                    TerenUpdate();
                }
            }

            if (Kierunek == 1)
            {
                Kierunek = -1;
            }
            else
            {
                Kierunek = 1;
            }
        }
    }

}
