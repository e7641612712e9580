/*
 * Lets a physics block be rewound to its starting local pose. GoReTF makes it kinematic, disables
 * its box collider and lets Update ease it back, and FinReTF restores the collider and physics.
 * Any BlockMove on the same object is paused and restarted along the way.
 */
using UnityEngine;

public class Block : MonoBehaviour {
	
	private BoxCollider bx;
	private CapsuleCollider cc;
	
	private Transform tf;
	private Rigidbody rb;
	private Vector3 startPos;
	private Quaternion startRot;
	public BlockMove BlockMove;
	
	public bool bComeback;
	
	void Awake () 
	{
		tf = GetComponent<Transform> ();
		bx = GetComponent<BoxCollider> ();
		rb = GetComponent<Rigidbody> ();
		startPos = tf.localPosition;
		startRot = tf.localRotation;
		BlockMove = GetComponent<BlockMove>();
	}
	
	public void GoReTF () {
		rb.isKinematic = true;
		bComeback = true;
		bx.enabled = false;
		if (BlockMove) {
			BlockMove.GoReTF ();		
		}
	}
	
	public void FinReTF () {
		bComeback = false;
		bx.enabled = true;
		if (BlockMove) {
			BlockMove.FinReTF ();
		}
		rb.isKinematic = false;
		
	}
	void Update () {
		if (bComeback == true) {
			// Each frame covers a fixed fraction of the remaining gap, so the block approaches the
			// start pose asymptotically.
			tf.localRotation = Quaternion.Slerp (tf.localRotation, startRot, Time.deltaTime * 5);
			tf.localPosition = Vector3.Lerp (tf.localPosition, startPos, Time.deltaTime * 3);
		}
		
		// Blocks that fall below local y -60 are frozen.
		if (tf.localPosition.y < -60 && rb.isKinematic == false) {
			rb.isKinematic = true;
		}
	}
}
