/*
 * Makes a Rigidbody2D trail target. FixedUpdate eases its position toward target with a damp time
 * of Master's SpeeDPlayer times offest, and Update eases its rotation toward targetRot's z angle.
 * WyalKsiezunia hands the seated Ksiaze over to a Lina object and clears Zajete and KsiazeWsiodle.
 */
using PathologicalGames;
using UnityEngine;

public class KulaOgon : MonoBehaviour
{
	public Kulka KulkaSkr;
	public GameObject[] Ranny;
	public int id;
	public Transform target;
	public Transform targetRot;
	private float VelPlayer;
	private float Angle;
	public float Vel2;
	private Transform trans;
	public Vector2 Vel = Vector2.zero;
	public Vector3 Vel3 = Vector3.zero;
	public float TimeDamp = 0.4f;
	public float offest = 1f;
	public Transform Cien;
	public bool Siodlo;
	public bool Zajete;
	public Transform Zaczep;
	public Ksiaze KsiazeWsiodle;
	public Transform Kontener;
	public Transform SiedzDlaKsiezni;
	public Transform SprajktKont;
	public Transform KontPancerz;
	private float Smoth;
	private float VelDamp;
	private Rigidbody2D Rig;

	private void Start()
	{
		this.trans = base.transform;
		this.Cien.gameObject.SetActive(false);
		this.Smoth = 200f;
		this.Rig = base.gameObject.GetComponent<Rigidbody2D>();
	}

	private void Update()
	{
		this.Angle = Mathf.SmoothDampAngle(this.Angle, this.targetRot.eulerAngles.z, ref this.Vel2, this.TimeDamp);
		this.Rig.rotation = this.Angle;
	}

	private void FixedUpdate()
	{
		if (this.id == 0)
		{
			// Both id branches give the same damp time. For example, SpeeDPlayer 0.1 and offest 2
			// give 0.2 s.
			this.TimeDamp = Master.instance.SpeeDPlayer * this.offest;
		}
		else
		{
			this.TimeDamp = Master.instance.SpeeDPlayer * this.offest;
		}
		if (this.Rig != null)
		{
			// The catch-up speed is capped at 5000, and Vel carries the smoothing velocity from
			// one step to the next.
			this.Rig.position = Vector2.SmoothDamp(this.Rig.position, new Vector2(this.target.position.x, this.target.position.y), ref this.Vel, this.TimeDamp, 5000f, Time.deltaTime);
		}
	}

	public void WyalKsiezunia(GameObject Lina)
	{
		this.Zajete = false;
		// KsiazeWsiodle must be set here. It is reparented to Lina, then NaLinie runs, then its
		// local x is zeroed so it lines up with Lina while keeping its height.
		this.KsiazeWsiodle.transform.parent = Lina.transform;
		this.KsiazeWsiodle.NaLinie();
		this.KsiazeWsiodle.transform.localPosition = new Vector3(0f, this.KsiazeWsiodle.transform.localPosition.y, this.KsiazeWsiodle.transform.localPosition.z);
		this.KsiazeWsiodle = null;
	}
}
