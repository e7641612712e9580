/*
 * Stores the button's label, parsed as an integer, in Levels.l.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelRunButton : MonoBehaviour {
	public Levels Levels;
	public Text Text;

	public void SetL () {
		Levels.l = int.Parse (Text.text);
	}
}
