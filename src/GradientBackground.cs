using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws a four-vertex gradient quad through a second camera behind this one, and fades it between
/// colour sets taken from NiebaLista.
/// </summary>
public class GradientBackground : MonoBehaviour {
    public Color topColor = Color.blue;
    public Color top2Color = Color.blue;
    public Color top3Color = Color.blue;
    public Color bottomColor = Color.white;
    public int gradientLayer = 7; //last layer by default - change this to change the layer used by the extra camera
    public Mesh mesh;
    public static GradientBackground instance;
    GoTween MyTween;
    public bool Grzmot;
    public delegate void ZmianaT(int zMianaTla, float time);
    public static event ZmianaT ZmieniamTlo;

    public Color ColoTlaKamT;

    /// <summary>
    /// Only this setter writes colours into the mesh, so ColoTlaKam1-3 reach it only the next time
    /// this one is set. GoKit tweens these properties by name, so renaming any of them breaks
    /// ZmianaTla.
    /// </summary>
    public Color ColoTlaKam
    {
        get
        {
            return ColoTlaKamT;
        }
        set
        {
            ColoTlaKamT = value;
            mesh.colors = new Color[] { ColoTlaKamT, ColoTlaKam1, ColoTlaKam2, ColoTlaKam3 };
        }
    }

    public Color[] NieboGrad_0;
    public Color[] NieboGrad_1;
    public Color[] NieboGrad_2;
    public Color[] NieboGrad_3;
    public Color[] NieboGrad_4;
    public Color[] NieboGrad_5;

    public Color[] NieboGrad_6;
    public Color[] NieboGrad_7;
    public Color[] NieboGrad_8;
    public Color[] NieboGrad_9;
    public Color[] NieboGrad_10;

    public Color[] NieboGrad_11;
    public Color[] NieboGrad_12;
    public Color[] NieboGrad_13;
    public Color[] NieboGrad_14;

    public Color[] KolorPlan_Ost;
    public Color[] MglaKolor;
    public Color[] KolPagurFill;
    public Color[] KolPagurEdge;
    public Color[] KolChmury;
// Plan numer 1
    public Color[] Plan1_Fill;
    public Color[] Plan1_Edge;

// gory 
    public Color[] GorExtr_Fill;
    public Color[] GorExtr_Edge;



    public Color[] KolBuilds;
    public Color[] KolOkien;
    public Color[] KolGlow;
    public Color[] KoliderDol;


    public List<Color[]> NiebaLista;

    //kolory tla..

    public Color ColoTlaKamT1;

    public Color ColoTlaKam1
    {
        get
        {
            return ColoTlaKamT1;
        }
        set
        {
            ColoTlaKamT1 = value;
        }
    }

    public Color ColoTlaKamT2;

    public Color ColoTlaKam2
    {
        get
        {
            return ColoTlaKamT2;
        }
        set
        {
            ColoTlaKamT2 = value;
        }
    }

    public Color ColoTlaKamT3;

    public Color ColoTlaKam3
    {
        get
        {
            return ColoTlaKamT3;
        }
        set
        {
            ColoTlaKamT3 = value;
        }
    }

    public int WybraneTloId = 0;

	void Awake () {
        instance = this;
		// Layers are bits of a 32-bit culling mask, so the index must stay in 0..31.
		gradientLayer = Mathf.Clamp(gradientLayer, 0, 31);
		if (!GetComponent<Camera>())
		{
			Debug.LogError("Must attach GradientBackground script to the camera");
			return;
		}
		//set the camera up to use the specified layer
		GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
		GetComponent<Camera>().cullingMask = GetComponent<Camera>().cullingMask & ~(1 << gradientLayer); //clear the bit for the desired layer so that this camera doesn't see it's objects

		//set up a new camera and copy settings over the from our current camera
		Camera gradientCam = new GameObject("Gradient Cam",typeof(Camera)).GetComponent<Camera>();
		gradientCam.depth = GetComponent<Camera>().depth - 1; //it should have a lower depth so that our first camera gets drawn on top of it and only uses the layer we specified. Not sure if this is necessary or not
		gradientCam.cullingMask = 1 << gradientLayer; //set the mask so this camera can only see the layer we specified

		//create a new mesh that will be the background gradient
		mesh = new Mesh();
		//vertices need to be set for the shader to know where to draw the things, we just set them to be wider than the screen so gradient spans the whole screen no matter what the resolution is
		mesh.vertices = new Vector3[]{new Vector3(-100,0.577f,1),new Vector3(100,0.577f,1),new Vector3(-100,-0.577f,1),new Vector3(100,-0.577f,1)}; 
		//set the colors to be used for the vertices
		mesh.colors = new Color[]{topColor,top2Color,top3Color,bottomColor};
		//set the triangles that specify the direction the gradient will go
		mesh.triangles = new int[]{0,1,2,1,3,2};
        //it takes two triangles to make a square, order of triangles determines direction

		Material backgroundMaterial = new Material(Shader.Find("tk2d/SolidVertexColor")); 
		//above shader simply takes colors defined per vertex and outputs them
		
		//quick way to set up the object that will have the mesh displayed
		GameObject quad = new GameObject("Gradient Plane",typeof(MeshFilter),typeof(MeshRenderer));
		((MeshFilter)quad.GetComponent(typeof(MeshFilter))).mesh = mesh;
		quad.GetComponent<Renderer>().material = backgroundMaterial;
		//set our object to the right layer
		quad.layer = gradientLayer;

        // The index in this list is the id passed to ZmianaTla, so the order must match
        // NieboGrad_0..14. Each array needs at least four colours, one per vertex.
        NiebaLista = new List<Color[]>(3);
        NiebaLista.Add(NieboGrad_0);//domyslne
        NiebaLista.Add(NieboGrad_1);
        NiebaLista.Add(NieboGrad_2);
        NiebaLista.Add(NieboGrad_3);
        NiebaLista.Add(NieboGrad_4);

        NiebaLista.Add(NieboGrad_5);
        NiebaLista.Add(NieboGrad_6);
        NiebaLista.Add(NieboGrad_7);
        NiebaLista.Add(NieboGrad_8);
        NiebaLista.Add(NieboGrad_9);

        NiebaLista.Add(NieboGrad_10);
        NiebaLista.Add(NieboGrad_11);
        NiebaLista.Add(NieboGrad_12);
        NiebaLista.Add(NieboGrad_13);
        NiebaLista.Add(NieboGrad_14);
    }
// Tutaj zestaw zalezny od Mastera od levela..
    public List<int> Zestaw;
    /// <summary>
    /// Picks the cycle of sky ids for a level and fades to one of them at once. Levels wrap: with
    /// IloscLeweli 12, level 13 gives ktory 0. IloscLeweli must not be zero, since the modulo would
    /// throw.
    /// </summary>
    public void ZestawKolorow(int KtoryLewel, int KtorySwiat)
    {
        int ktory = (KtoryLewel - 1) % Master.instance.IloscLeweli;
        // Level -1 gives a negative ktory (-2 when IloscLeweli is 3 or more), so only this branch
        // applies. A ktory with no branch, such as 12 or above, leaves the previous Zestaw
        // running.
        if (KtoryLewel == -1)
        {
            Zestaw.Clear();
	        ZmianaTla(2, 0.5f);
            Zestaw.Add(2);
            Zestaw.Add(0);
            Zestaw.Add(1);
        }
        
        if (ktory == 0 )
        {
            Zestaw.Clear();
            ZmianaTla(0, 0.5f);
            Zestaw.Add(0);
            Zestaw.Add(2);
        }

        if (ktory == 1)
        {
            Zestaw.Clear();
            ZmianaTla(1, 0.5f);
            Zestaw.Add(1);
            Zestaw.Add(3);
            Zestaw.Add(1);
            Zestaw.Add(0);
        }
        if (ktory == 2)
        {
            Zestaw.Clear();
            ZmianaTla(4, 0.5f);
            Zestaw.Add(4);
            Zestaw.Add(0);
            Zestaw.Add(1);
            Zestaw.Add(3);
            Zestaw.Add(2);
        }
        if (ktory == 3)
        {
            Zestaw.Clear();
            ZmianaTla(5, 0.3f);
            Zestaw.Add(5);
            Zestaw.Add(6);
        }
        if (ktory == 4)
        {
            Zestaw.Clear();
            ZmianaTla(9, 0.3f);
            Zestaw.Add(9);
            Zestaw.Add(5);
            Zestaw.Add(6);
        }
        if (ktory == 5)
        {
            Zestaw.Clear();
            ZmianaTla(10, 0.3f);
            Zestaw.Add(10);
            Zestaw.Add(9);
            Zestaw.Add(5);
            Zestaw.Add(6);
        }
        if (ktory >= 6 && ktory < 9)
        {
            Zestaw.Clear();
            ZmianaTla(7, 0.3f);
            Zestaw.Add(7);
            Zestaw.Add(8);
        }
        
		print("ktory"+ ktory);
        if (ktory == 9)
        {
            Zestaw.Clear();
            ZmianaTla(14, 0.3f);
            Zestaw.Add(10);
            Zestaw.Add(12);
            Zestaw.Add(13);
            Zestaw.Add(14);
        }
        if (ktory == 10)
        {
            Zestaw.Clear();
            ZmianaTla(12, 0.3f);
            Zestaw.Add(12);
            Zestaw.Add(10);
            Zestaw.Add(14);
        }
        if (ktory == 11)
        {
            Zestaw.Clear();
            ZmianaTla(10, 0.3f);
            Zestaw.Add(14);
            Zestaw.Add(12);
            Zestaw.Add(13);
            Zestaw.Add(10);
        }
    }

    /// <summary>
    /// Endless cycle where each entry holds for 6 s behind a 2 s fade. During thunder the fade is
    /// skipped but the wait still runs, so the cycle keeps its timing.
    /// </summary>
    IEnumerator Start() {
		while (true) {
		for (int i = 0; i < Zestaw.Count; i++)
		{
			if (!Grzmot) {
				ZmianaTla(Zestaw[i], 2f);
			}
			yield return new WaitForSeconds(6f);
		}
		// Yields once per pass, so an empty Zestaw cannot spin the loop without ever handing back
		// control.
		yield return new WaitForSeconds(0.1f);
		}
	}

    public void ZmianaTla(int Ktore, float time)
    {
        WybraneTloId = Ktore;
        // This sets GoKit's global default, so tweens created later elsewhere also get QuadInOut.
        Go.defaultEaseType = GoEaseType.QuadInOut;
        // Ends the running fade so that two tweens never write the same properties at once.
        if (MyTween != null)
        {
            MyTween.destroy();
        }

        MyTween = Go.to(this, time, new GoTweenConfig()
            .colorProp("ColoTlaKam",NiebaLista[Ktore][0])
            .colorProp("ColoTlaKam1", NiebaLista[Ktore][1]).
            colorProp("ColoTlaKam2",NiebaLista[Ktore][2]).
            colorProp("ColoTlaKam3", NiebaLista[Ktore][3]));

        // Listeners hear at the start of the fade, with its duration, not when it ends.
        if (ZmieniamTlo != null)
        {
            ZmieniamTlo(Ktore, time);
        }

    }
}
