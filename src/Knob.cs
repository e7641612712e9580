/*
 * Animates a pressable knob. The player staying in its trigger presses it once, completing the
 * level and playing a sound. Update then lowers it by 1/40 unit per frame down to local y 0.5.
 * OutsideMove releases it and raises it back to its start height.
 */
using UnityEngine;

public class Knob : MonoBehaviour {
	public Level Level;
	public Sound Sound;
	
	public Transform tf;
	private Vector3 OutsideStartPos;	
	private bool bInsideMove;
	private bool bOutsideMove;
	private bool bPress;
	
	void Start () {
		OutsideStartPos = tf.localPosition;
	}
	
	void OnTriggerStay(Collider coll) {
		if (coll.gameObject.CompareTag ("Player")) {			
			InsideMove();
		}
	}
	
	void InsideMove()
	{
		// bPress makes the repeated trigger-stay calls count as one press until OutsideMove resets
		// it.
		if (bPress == false) {
			bPress = true;
			bInsideMove = true;
			bOutsideMove = false;
			Level.LevelComplete ();
			Sound.PlPressAu();
		}
	}
	
	public void OutsideMove()
	{
		if (bPress == true) {
			bOutsideMove = true;
			bInsideMove = false;
			bPress = false;
		}
	}
	
	void Update () {
		if (bInsideMove == true) {
			tf.Translate (Vector3.down / 40);
			if (tf.localPosition.y <= 0.5f) {
				bInsideMove = false;
			}
		} else if (bOutsideMove == true) {
			tf.Translate (Vector3.up / 40);
			if (tf.localPosition.y >= OutsideStartPos.y) {
				bOutsideMove = false;
			}
		}
	}
}
