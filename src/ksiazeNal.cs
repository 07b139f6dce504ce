/*
 * Plays the NaKoniec1 state on layer 0 once at start; Update does nothing.
 */
using UnityEngine;

public class ksiazeNal : MonoBehaviour
{
	public Animator Anim;

	private void Start()
	{
		this.Anim.Play("NaKoniec1", 0);
	}

	private void Update()
	{
	}
}
