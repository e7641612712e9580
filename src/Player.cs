using UnityEngine;

public class Player : MonoBehaviour {

	private CapsuleDead CapsuleDead;

	/// <summary>
	/// The Player's capsule is a CapsuleDead: it freezes, turns its collider off and glides back to
	/// its start pose, then gets physics and the collider back.
	/// </summary>
	void Awake () {
		CapsuleDead = GetComponent<CapsuleDead> ();
	}

	public void GoRePos () {
		CapsuleDead.GoReTF ();
	}

	public void FinishRePos () {
		CapsuleDead.FinReTF ();
	}
}
