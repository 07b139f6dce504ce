/*
 * Drives a Rigidbody2D horizontally at a smoothed speed and leaves its vertical velocity alone.
 * While it is visible, it tilts the body to match the ground found by two downward raycasts. The
 * Speed setter enables KonAudio while Speed is positive, and the KonGround setter mutes it while
 * KonGround is false. Stop freezes the horizontal drive, and OnEnable clears it.
 */
using UnityEngine;

public class Kon : MonoBehaviour
{
	public SpriteRenderer SprajtRend;
	public MeshRenderer Sprajt;
	public Renderer ObiektisVisb;
	public Transform trans;
	public Rigidbody2D Rig;
	public bool ChangeSpeedAnim;
	public float SpeedT;
	public float SpeedSmoth;
	public LayerMask PodlozeMAska;
	public Animator Anim;
	public bool Stop;
	public float sppedRotation = 0.1f;
	private float Vel2;
	private float AngleSmoth1;
	private float Angle1;
	private float Vel1;
	public bool NieObracaj;
	public AudioSource KonAudio;
	public bool KonGroundT;

	public float Speed {
		get
		{
			return this.SpeedT;
		}
		set
		{
			this.SpeedT = value;
			if (this.SpeedT == 0f && this.KonAudio != null)
			{
				this.KonAudio.enabled = false;
			}
			if (this.SpeedT > 0f && this.KonAudio != null)
			{
				this.KonAudio.enabled = true;
			}
			if (this.ChangeSpeedAnim)
			{
				// With ChangeSpeedAnim set, the animator speed follows Speed / 200, so Speed 300
				// gives 1.5. A zero or negative Speed resets it to 1.
				if (this.SpeedT > 0f)
				{
					this.Anim.speed = this.SpeedT / 200f;
				}
				else
				{
					this.Anim.speed = 1f;
				}
			}
		}
	}

	public bool KonGround
	{
		get
		{
			return this.KonGroundT;
		}
		set
		{
			this.KonGroundT = value;
			if (!this.KonGroundT && this.KonAudio != null)
			{
				this.KonAudio.mute = true;
			}
			else if (this.KonGroundT && this.KonAudio != null)
			{
				this.KonAudio.mute = false;
			}
		}
	}

	private void Awake()
	{
		// ObiektisVisb comes from SprajtRend if that is assigned, otherwise from Sprajt, which
		// must then be set.
		if (this.SprajtRend != null)
		{
			this.ObiektisVisb = this.SprajtRend.GetComponent<Renderer>();
		}
		else
		{
			this.ObiektisVisb = this.Sprajt.GetComponent<Renderer>();
		}
		this.trans = base.transform;
		this.Rig = base.GetComponent<Rigidbody2D>();
	}

	private void OnEnable()
	{
		this.Stop = false;
		if (this.KonAudio != null)
		{
			this.KonAudio.enabled = false;
		}
	}

	private void Update()
	{
		// The ground check and rotation are skipped while the renderer is off-screen.
		if (this.ObiektisVisb.isVisible)
		{
			this.GroundCheck2();
		}
		if (!this.Stop)
		{
			// Eases SpeedSmoth toward Speed over about 0.2 s and sets only x, so gravity still
			// governs y.
			this.SpeedSmoth = Mathf.SmoothDamp(this.SpeedSmoth, this.Speed, ref this.Vel2, 0.2f);
			this.Rig.velocity = new Vector2(this.SpeedSmoth, this.Rig.velocity.y);
		}
	}

	private void GroundCheck2()
	{
		// Two points 3 units left and right of the centre each cast a ray straight down for up to
		// 400 units against PodlozeMAska.
		Vector3 lewyPunkt = new Vector3(this.trans.position.x - 3f, this.trans.position.y, 0f);
		Vector3 prawyPunkt = new Vector3(this.trans.position.x + 3f, this.trans.position.y, 0f);
		RaycastHit2D trafienieLewe = Physics2D.Raycast(lewyPunkt, new Vector3(0f, -10f, 0f), 400f, this.PodlozeMAska);
		RaycastHit2D trafieniePrawe = Physics2D.Raycast(prawyPunkt, new Vector3(0f, -10f, 0f), 400f, this.PodlozeMAska);
		if (trafienieLewe.collider != null && trafieniePrawe.collider != null)
		{
			if (!this.NieObracaj)
			{
				// The rays are vertical, so the hits are 6 units apart in x. If the right hit is 1
				// unit higher, the angle is atan2(1, 6), about 9.5 degrees, and the body eases
				// toward it over sppedRotation.
				Vector3 odcinek = trafieniePrawe.point - trafienieLewe.point;
				this.Angle1 = Mathf.Atan2(odcinek.y, odcinek.x) * Mathf.Rad2Deg;
				this.AngleSmoth1 = Mathf.SmoothDampAngle(this.AngleSmoth1, this.Angle1, ref this.Vel1, this.sppedRotation);
				this.Rig.rotation = this.AngleSmoth1;
			}
			// Grounded means the left ray hit within 5 units. The setter runs only on a change,
			// and if either ray misses, KonGround keeps its old value.
			if (trafienieLewe.distance < 5f)
			{
				if (!this.KonGround)
				{
					this.KonGround = true;
				}
			}
			else if (this.KonGround)
			{
				this.KonGround = false;
			}
		}
	}
}
