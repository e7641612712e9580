/*
 * Watches a capsule. Falling below local y -30 freezes its physics and, unless the level is
 * complete, restarts the level. GoReTF and FinReTF rewind it to its start pose with its collider
 * off, then restore physics and collider.
 */
using UnityEngine;

public class CapsuleDead : MonoBehaviour {
	
	private CapsuleCollider cc;
	
	private Transform tf;
	public Level Level;
	private Rigidbody rb;
	private Vector3 startPos;
	private Quaternion startRot;
	
	public bool bComeback;
	
	void Awake () 
	{
		tf = GetComponent<Transform> ();
		cc = GetComponent<CapsuleCollider> ();
		rb = GetComponent<Rigidbody> ();
		// The start pose is captured in Awake, before physics can move the capsule.
		startPos = tf.localPosition;
		startRot = tf.localRotation;
	}
	
	public void GoReTF () {
		rb.isKinematic = true;
		cc.enabled = false;
		bComeback = true;
	}
	
	public void FinReTF () {
		rb.isKinematic = false;
		cc.enabled = true;
		bComeback = false;
	}
	
	void Update () {
		if (tf.localPosition.y < -30 && Level.bLvlComp == false) {
			Level.LevelGoRestart ();
		}
		if (tf.localPosition.y < -30) {
			rb.isKinematic = true;
		}
		
		if (bComeback == true) {
			tf.localRotation = Quaternion.Slerp (tf.localRotation, startRot, Time.deltaTime * 5);
			tf.localPosition = Vector3.Lerp (tf.localPosition, startPos, Time.deltaTime * 3);
		}
	}
}
