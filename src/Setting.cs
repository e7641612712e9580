using UnityEngine;

public class Setting : MonoBehaviour {

	/// <summary>
	/// Writes the player's settings, kept in PlayerPrefs, to disk.
	/// </summary>
	public void SaveSetting () {
		PlayerPrefs.Save ();
	}
}
