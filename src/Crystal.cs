/*
 * Runs the goal crystal. It spins in place, reversing every 5 seconds, until the player touches
 * it. Then it completes the level, plays its particles and launches upward with extra spin until
 * local y 13 freezes it. GoRePos and FinishRePos rewind it to its start pose and set it spinning
 * again.
 */
using UnityEngine;

public class Crystal : MonoBehaviour {

	private CapsuleCollider cc;
	private Rigidbody rb;
	private Level Level;
	private Transform tf;
	
	private Vector3 startPos;
	private Quaternion startRot;
	
	public float rotSpeed;
	public float launchSpeed;

	public bool bRot;
	public bool bUp;
	public bool bLaunch;
	public bool bComeback;

	public GameObject psObj;
	public ParticleSystem ps;

	void Awake () {
		tf = GetComponent<Transform> ();
		rb = GetComponent<Rigidbody> ();
		Level = GameObject.Find ("Level").GetComponent<Level> ();		
		cc = GetComponent<CapsuleCollider> ();
		startPos = tf.localPosition;
		startRot = tf.localRotation;
		RotSpeedChange ();	
	}

	void Start () {

	}

	void RotSpeedChange () {
		// Once bUp is set the chain stops, and only Awake starts it again.
		if (bUp == false) {
			rotSpeed = rotSpeed * -1;
			Invoke ("RotSpeedChange", 5f);
		}
	}
	
	public void GoRePos () {
		rb.isKinematic = true;
		cc.enabled = false;
		bUp = false;
		bLaunch = false;
		rb.constraints = RigidbodyConstraints.FreezePosition;
		bComeback = true;
		bRot = true;
	}
	
	public void FinishRePos () {
		rb.isKinematic = false;
		bComeback = false;		
		cc.enabled = true;
	}

	void OnCollisionEnter (Collision coll) {
		// Only the first player hit per launch counts; bLaunch blocks repeats until the crystal
		// passes y 13 or is rewound.
		if (coll.gameObject.CompareTag ("Player") && bLaunch == false) {
			rb.AddForce (new Vector3 (0, launchSpeed, 0));
			rb.constraints = RigidbodyConstraints.None;
			bLaunch = true;
			ps.Play ();
			Level.LevelComplete ();
			bRot = false;
			bUp = true;
		}
		else if (bLaunch == true) {
			// Other contacts during the launch push along Z with half the launch force.
			rb.AddForce (new Vector3 (0, 0, launchSpeed / 2));

		}
	}

	void Update () {
		// Above local y 13 the position freezes and the launch ends, so the crystal hangs there
		// until rewound.
		if (tf.localPosition.y > 13) {
			rb.constraints = RigidbodyConstraints.FreezePosition;
			bLaunch = false;
		}
			
		if (bRot == true) {
			rb.AddTorque (new Vector3 (0, rotSpeed, 0));
		}
		else if (bLaunch == true) {
			rb.AddTorque (new Vector3 (0, rotSpeed * 5, 0));
			rb.AddForce (new Vector3 (0, launchSpeed / 200, 0));
		}
		
		if (bComeback == true) {
			// Rotation eases back at rate 1, slower than position at rate 3.
			tf.localRotation = Quaternion.Slerp (tf.localRotation, startRot, Time.deltaTime * 1);
			tf.localPosition = Vector3.Lerp (tf.localPosition, startPos, Time.deltaTime * 3);
		}
	}
}
