/*
 * Drives a block with a force and torque whose signs flip on timers. Start copies the set values
 * and starts the flip chains. Each chain negates its value and reschedules itself, and FixedUpdate
 * applies the current values. GoReTF cancels the chains and FinReTF reruns Start.
 */
using UnityEngine;

public class BlockMove : MonoBehaviour {
	private Rigidbody rb;

	public float forceXSet;
	public float forceYSet;
	public float torqueZSet;
	public float timeForceX;
	public float timeForceY;
	public float timeTorqueZ;

	private float forceX;
	private float forceY;
	private float torqueZ;

	public bool bTorqueZ;
	public bool bTorqueBothZ;

		
	void Awake()
	{
		rb = GetComponent<Rigidbody> ();
	}

	void Start () {
		// A set value of zero starts no timer for that axis.
		if (forceXSet != 0) {
			forceX = forceXSet;
			MoveX ();
		}
			
		if (forceYSet != 0) {
			forceY = forceYSet;
			MoveY ();
		}

		// bTorqueZ gives a constant torque; bTorqueBothZ also flips its sign every timeTorqueZ
		// seconds.
		if (bTorqueZ == true) {
			torqueZ = torqueZSet;
		}
		else if (bTorqueBothZ == true) {
			torqueZ = torqueZSet;
			TorqueBothZ ();
		}
	}
	
	void MoveX()
	{
		Invoke ("MoveXX", timeForceX);
	}

	void MoveXX ()
	{
		// Example: forceXSet 5 and timeForceX 2 push with +5 for 2 s, then with -5 for 2 s, and so
		// on.
		forceX = forceX * -1;
		MoveX ();
	}

	void MoveY()
	{
		Invoke ("MoveYY", timeForceY);
	}
	
	void MoveYY ()
	{
		forceY = forceY * -1;
		MoveY ();
	}
	
	void TorqueZ()
	{
		Invoke ("TorqueZ", timeTorqueZ);
	}

	void TorqueBothZ()
	{
		Invoke ("TorqueBothZZ", timeTorqueZ);
	}
	void TorqueBothZZ ()
	{
		torqueZ = torqueZ * -1;
		TorqueBothZ ();
	}

	public void GoReTF()
	{
		CancelInvokeAll();
	}

	public void FinReTF()
	{
		// Resets force and torque to the set values and restarts the timers, so the motion starts
		// again in its first direction.
		Start ();
	}

	void FixedUpdate () {

		if ((forceX != 0 || forceY != 0)) {
			rb.AddForce (new Vector3 (forceX, forceY, 0));
		}	

		if (bTorqueZ == true || bTorqueBothZ == true) {
			rb.AddTorque (new Vector3 (0, 0, torqueZ));
		}	
	}

	void CancelInvokeAll ()
	{
		CancelInvoke ("MoveX");
		CancelInvoke ("MoveXX");
		CancelInvoke ("MoveY");
		CancelInvoke ("MoveYY");
		CancelInvoke ("TorqueZ");
		CancelInvoke ("TorqueBothZ");
		CancelInvoke ("TorqueBothZZ");
	}

}
