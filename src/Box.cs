/*
 * Handles the level's box. If it falls below local y -40 while the level is not complete, it
 * triggers a level restart. GoReTF and FinReTF rewind it to its start pose with its colliders off,
 * then restore physics and colliders and release the knob.
 */
using UnityEngine;

public class Box : MonoBehaviour {
	
	private Transform tf;
	private Rigidbody rb;
	public Knob Knob;
	public Level Level;
	public MeshCollider mcBox;
	public MeshCollider mcKnob;
	public BoxCollider bxPlace;
	private Vector3 startPos;
	private Quaternion startRot;
	
	public bool bComeback;
	
	void Start () 
	{
		tf = GetComponent<Transform> ();
		rb = GetComponent<Rigidbody> ();
		startPos = tf.localPosition;
		startRot = tf.localRotation;
	}
	
	public void GoReTF () {
		rb.isKinematic = true;
		mcBox.enabled = false;
		mcKnob.enabled = false;
		bxPlace.enabled = false;
		bComeback = true;
	}
	
	public void FinReTF () {
		rb.isKinematic = false;
		mcBox.enabled = true;
		mcKnob.enabled = true;
		bxPlace.enabled = true;
		bComeback = false;
		// Raises the knob again once the box is back in place.
		Knob.OutsideMove();
	}
	
	void Update () 
	{
		
		if (tf.localPosition.y < -40 && Level.bLvlComp == false) {
			Level.LevelGoRestart ();
		}
		// Any fall below -40 freezes physics, whether or not the level is complete.
		if (tf.localPosition.y < -40) {
			rb.isKinematic = true;
		}
		
		if (bComeback == true) {
			tf.localRotation = Quaternion.Slerp (tf.localRotation, startRot, Time.deltaTime * 5);
			tf.localPosition = Vector3.Lerp (tf.localPosition, startPos, Time.deltaTime * 3);
		}
		
		if (tf.localPosition.y < -40 && rb.isKinematic == false) {
			rb.isKinematic = true;
		}
	}
}
