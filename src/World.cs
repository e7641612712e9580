using UnityEngine;

public class World : MonoBehaviour {
	public Level Level;
	public float force;
	public float rotForce;

	/// <summary>
	/// A finger on the left half of the screen turns the world one way, on the right half the
	/// other; each new touch counts.
	/// </summary>
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Level.TouchPlus ();
		}
		if (Input.GetMouseButton (0) == false) {
			rotForce = 0;
		}
		else if (Input.mousePosition.x < Screen.width / 2) {
			rotForce = force;
		}
		else {
			rotForce = -force;
		}
	}
}
