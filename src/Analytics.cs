/*
 * Keeps one Analytics object alive across scene loads and sends the current levelNumb to Google
 * Analytics as a screen view or level-complete event.
 */
using UnityEngine;
public class Analytics : MonoBehaviour {
	public int levelNumb;
	public static Analytics instance = null;
	private void Awake()
	{
		// A later copy destroys itself, so the first instance stays the shared one.
		if (instance != null)
		{
			Destroy(gameObject);
			Debug.Log("One GAv3 Destroyed");
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	void Start () {
	}
	public GoogleAnalyticsV3 GoogleAnalyticsV3;

	public void PlayerCompleteLevel() {
		GoogleAnalyticsV3.LogEvent ("Level","Complete", "" + levelNumb, levelNumb);
	}
	public void PlayerOnLevel() {
		GoogleAnalyticsV3.LogScreen ("Level" + levelNumb);
	}
}
