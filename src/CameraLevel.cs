/*
 * Moves the in-level camera sideways and changes scenes. LevelNext slides right and loads the next
 * level's scene. Escape slides left and returns to scene 0, leaving PlayerOnLevel at 1 for the
 * menu camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraLevel : MonoBehaviour {
	
	private Transform tf;
	public bool bOnPos;
	public bool bMoveLeft;
	public bool bMoveRight;
	private bool bRunLevel;
	public int speedMove;
	public int PlayerOnLevel;
	public Level Level;
	
	void Start () {
		tf = GetComponent<Transform> ();
		PlayerPrefs.SetInt("PlayerOnLevel", 0);
	}

	void OnPos () {
		bOnPos = true;
	}

	public void MoveLeft () {
		bOnPos = false;
		bMoveLeft = true;
		bMoveRight = false;
	}

	public void MoveRight () {
		bOnPos = false;
		bMoveLeft = false;
		bMoveRight = true;
	}

	public void LevelNext()
	{
		MoveRight();
		Invoke ("SceneNext", 0.4f);
	}

	void SceneNext()
	{
        // Scene names are level numbers, so level 3 loads scene "4".
        SceneManager.LoadScene(""+ (Level.levelNumb + 1));   
	}

	void Level0()
	{
		// Level0 reschedules itself. The first call only starts the leftward move and sets
		// bRunLevel, and the call 0.35 s later loads scene 0.
		Invoke ("Level0", 0.35f);
		MoveLeft ();
        if (bRunLevel) {
            SceneManager.LoadScene("0");
        }
		bRunLevel = true;
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			PlayerPrefs.SetInt("PlayerOnLevel", 1);	
				Level0();
		}
		if (bOnPos == true) {
			// Slides right until x reaches 0, then snaps to the play position.
			tf.Translate (Vector3.right * speedMove * Time.deltaTime);
			if (tf.position.x >= 0) {
				bOnPos = false;
				tf.position = new Vector3 (0, 0, -25);
			}				
		}
		else if (bMoveLeft == true) {
			tf.Translate (Vector3.left * speedMove * Time.deltaTime);
		}
		else if (bMoveRight == true) {
			tf.Translate (Vector3.right * speedMove * Time.deltaTime);
		}
	}
}
