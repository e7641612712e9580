using UnityEngine;
using UnityEngine.SceneManagement;

public class Levels : MonoBehaviour {
	public int l;
	public int levelCount;
	public float Score;

	private int i;

	/// <summary>
	/// Score is the total of the saved level scores, ready before the sign-in checks achievements.
	/// </summary>
	void Awake () {
		for (i = 1; i <= levelCount; i++) {
			Score += PlayerPrefs.GetFloat ("scoreOnLevel" + i);
		}
	}

	/// <summary>
	/// A level button calls this after SetL; the level loads once the camera has panned away.
	/// </summary>
	public void LevelRun () {
		Invoke ("SceneLevel", 0.4f);
	}

	void SceneLevel () {
		SceneManager.LoadScene ("" + l);
	}
}
