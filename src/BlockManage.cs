/*
 * Spins its rigidbody each physics step with Z torque World.rotForce times speed; the spin pauses
 * between GoRe and FinRe.
 */
using UnityEngine;

public class BlockManage : MonoBehaviour {
	private Rigidbody rb;

	public World World;
	public float speed;
	public bool bGoRe;
		
	void Awake () 
	{
		rb = GetComponent<Rigidbody> ();
	}

	public void GoRe ()
	{
		bGoRe = true;
	}

	public void FinRe ()
	{
		bGoRe = false;
	}

	void FixedUpdate () {
		if (bGoRe == false) {
			rb.AddTorque (new Vector3 (0, 0, World.rotForce * speed));		
		}
	}
}
