/*
 * Moves the menu camera between fixed screens using flags that Update follows: start menu at x 0,
 * level select at x 30, settings at y -40 and leaderboard at y 40. Each move translates at
 * speedMove units per second, then snaps to its target and sets the bOn flags that decide what
 * Escape does. Awake reads PlayerOnLevel. It either starts at x 52 and slides back to level
 * select, or fades in on the start menu.
 */
using UnityEngine;
using System.Collections;

public class CameraMenu : MonoBehaviour {
	public Flash Flash;
	public Setting Setting;
	
	private bool bQuit;	
	private bool bOnStartMenu;
	private bool bOnLevelSelect;
	private bool bOnSetting;
	private bool bOnLeaderbord;
	private bool bMoveRight;
	private bool bMoveLeft;
	private bool bMoveDown;
	private bool bMoveUp;
	private bool bMoveUpFromDown;
	private bool bMoveDownFromUp;
	private bool bLevelSelected;
	private bool bMoveFromLevel;
	private Transform tf;
	public int speedMove;
	public int PlayerOnLevel;

	void Awake()
	{
		PlayerOnLevel = PlayerPrefs.GetInt ("PlayerOnLevel");
		tf = GetComponent<Transform> ();
		// Among the shown code, PlayerOnLevel is set to 1 only when a level is left with Escape.
		if (PlayerOnLevel == 1) {
			MoveFromLevel();
		}
		else {
			bOnStartMenu = true;
			Flash.FlashOnStartMenu ();
		}
	}
	
	/// <summary>
	/// MoveLeft and MoveRight clear each other, so the latest call wins.
	/// </summary>
	public void MoveLeft () {
		bMoveLeft = true;
		bMoveRight = false;
	}
	
	public void MoveRight () {
		bMoveLeft = false;
		bMoveRight = true;
	}

	public void MoveDown () {
		bMoveDown = true;
	}

	public void MoveUp () {
		bMoveUp = true;
	}

	void MoveUpFromDown () {
		bMoveUpFromDown = true;
	}
	
	void MoveDownFromUp () {
		bMoveDownFromUp = true;
	}

	/// <summary>
	/// Clears the start menu and level select flags, so Escape no longer moves back or quits from
	/// those screens while the camera heads to the chosen level.
	/// </summary>
	public void TheLevelSelected()
	{
		bLevelSelected = true;
		bMoveLeft = false;
		bMoveRight = false;
		bOnStartMenu = false;
		bOnLevelSelect = false;
	}

	public void MoveFromLevel()
	{
		// Starts right of the level select screen so the camera slides left into it.
		tf.localPosition =  new Vector3(52, 0, -25);
		bMoveFromLevel = true;

		bLevelSelected = false;
		bMoveLeft = false;
		bMoveRight = false;
		bOnStartMenu = false;
		bOnLevelSelect = true;
	}
	
	/// <summary>
	/// Sets bQuit after 0.05 s and clears it 2 s later.
	/// </summary>
	IEnumerator WaitQuitTime()
	{
		yield return new WaitForSeconds (0.05f);
		bQuit = true;
		yield return new WaitForSeconds (2.0f);		
		bQuit = false;
	}
	void QuitFalse()
	{
		bQuit = false;
	}
	
	void Update () 
	{
		if (bMoveFromLevel  == true) {
			tf.Translate (Vector3.left * speedMove * Time.deltaTime);	
			// Arriving at x 30 resets PlayerOnLevel to 0, so a later menu load opens the start
			// menu.
			if (tf.position.x <= 30) {
				bMoveFromLevel = false;
				bMoveRight = false;
				bOnLevelSelect = true;
				bOnStartMenu = false;
				tf.position = new Vector3(30, 0, -25);
				PlayerPrefs.SetInt ("PlayerOnLevel", 0);	
			}			
		}

		if (bLevelSelected == true) {
			tf.Translate (Vector3.right * speedMove * Time.deltaTime);
		}

		if (bMoveLeft == true) {
			tf.Translate (Vector3.left * speedMove * Time.deltaTime);	
			if (tf.position.x <= 0) {
				bMoveLeft = false;
				bOnStartMenu = true;
				bOnLevelSelect = false;
				tf.position = new Vector3(0, 0, -25);
			}			
		}

		if (bMoveRight == true) {
			tf.Translate (Vector3.right * speedMove * Time.deltaTime);
			if (tf.position.x >= 30) {
				bMoveRight = false;
				bOnLevelSelect = true;
				bOnStartMenu = false;
				tf.position = new Vector3(30, 0, -25);
			}
		}
		
		if (bMoveDown == true) {
			tf.Translate (Vector3.down * speedMove * Time.deltaTime);
			if (tf.position.y <= -40) {
				bMoveDown = false;
				bOnSetting = true;
				bOnStartMenu = false;
				// Vertical snaps keep the current z, while the other snaps set z to -25.
				tf.position = new Vector3(0, -40, tf.position.z);
			}
		}
		if (bMoveUp == true) {
			tf.Translate (Vector3.up * speedMove * Time.deltaTime);
			if (tf.position.y >= 40) {
				bMoveUp = false;
				bOnLeaderbord = true;
				bOnStartMenu = false;
				tf.position = new Vector3(0, 40, tf.position.z);
			}
		}
		if (bMoveDownFromUp == true) {
			tf.Translate (Vector3.down * speedMove * Time.deltaTime);
			if (tf.position.y <= 0) {
				bMoveDownFromUp = false;
				bOnLeaderbord = false;
				bOnStartMenu = true;
				tf.position = new Vector3(0, 0, -25);
			}
		}
		if (bMoveUpFromDown == true) {
			tf.Translate (Vector3.up * speedMove * Time.deltaTime);
			if (tf.position.y >= 0) {
				bMoveUpFromDown = false;
				bOnStartMenu = true;
				bOnSetting = false;
				tf.position = new Vector3(0, 0, -25);
			}
		}
		
		// Escape acts on the current screen. On the start menu it quits only if bQuit is still set
		// from a press less than 2 s earlier. Level select, settings and leaderboard each move
		// back to the start menu, and settings are saved on the way.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Invoke ("QuitFalse", 2f);
			if (bQuit == true && bOnStartMenu == true) {
				// Clears PlayerOnLevel before quitting so the next launch opens on the start menu.
				PlayerPrefs.SetInt ("PlayerOnLevel", 0);	
				Application.Quit ();
			}
			else if (bOnLevelSelect == true) {
				MoveLeft();
			}
			else if (bOnSetting == true) {
				MoveUpFromDown();
				Setting.SaveSetting();
			}
			else if (bOnLeaderbord == true) {
				MoveDownFromUp();
			}
			
			// Set after the checks, so a first press only arms the quit; the QuitFalse scheduled 2
			// s after each press disarms it.
			bQuit = true;
		}
	}
}
