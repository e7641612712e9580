/*
 * Coordinates one level scene: it counts touches, handles restart and completion, and stores
 * per-level results in PlayerPrefs. LevelGoRestart puts the blocks, box, player and BlockManage
 * into their return state, and 2 seconds later LevelFinishRestart releases them. LevelComplete
 * shows the buttons, scores the level and counts it once toward levelsComplete.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {
	
	public int levelNumb;
	public Text TouchText;
	public Text ScorePlus;
	public Box Box;
	public Sound Sound;
	public Player Player;
	public CameraLevel CameraLevel;
	public Buttons Buttons;
	public AdMob AdMob;
	public Analytics Analytics;
	
	public bool bLvlComp;
	public bool bGoRes;
	
	public float touchNow;
	public float touchMin;
	
	public float scoreOnLevel;
	public int levelsComplete;
	public int thisLevelComplete;
	
	private int i;
	
	public BlockManage BlockManage;
	public GameObject[] BlockObj;
	public Block[] Block;
	
	void Awake () {
		// The scene name must be the level number, e.g. scene "7" gives levelNumb 7; int.Parse
		// throws otherwise.
		levelNumb = int.Parse (Application.loadedLevelName);
		BlockObj = GameObject.FindGameObjectsWithTag ("Block");	
		Block = new Block[BlockObj.Length];
		Application.targetFrameRate = 59;
	}

	void Start () {
		// Components are fetched in Start, after every object's Awake has run.
		for (i = 0; i < BlockObj.Length; i++) {
			Block [i] = BlockObj [i].GetComponent<Block> ();
		}
		levelsComplete = PlayerPrefs.GetInt ("levelsComplete");
		touchMin = PlayerPrefs.GetFloat ("touchMin" + levelNumb);
		thisLevelComplete = PlayerPrefs.GetInt ("thisLevelComplete" + levelNumb);
		Analytics = GameObject.Find ("GAv3").GetComponent<Analytics> ();
		Analytics.levelNumb = levelNumb;
		Analytics.PlayerOnLevel ();
	}
	
	public void TouchPlus()
	{
		if (bLvlComp == false) {
			touchNow ++;
			TouchText.text = touchNow + "/" + touchMin;
		}
	}

	public void LevelGoRestart () {

		touchNow = 0;
		TouchText.text = touchNow + "/" + touchMin;
		BlockManage.GoRe ();

		i = 0;
		Box.GoReTF ();
		Player.GoRePos ();
		Buttons.ButtonsHide ();
		Invoke ("LevelFinishRestart", 2f);
		while (i < Block.Length) {
			Block [i].GoReTF ();			
			i++;
		}
		// bGoRes stops repeated restart calls within one rewind from replaying the lost sound or
		// ad; completed levels skip both.
		if (bLvlComp == false && bGoRes == false) {
			Sound.PlLostAu();
			AdMob.ShowInterstitial();
		}
		bGoRes = true;
	}
	
	void LevelFinishRestart()
	{
		bLvlComp = false;
		bGoRes = false;
		i = 0;
		Player.FinishRePos ();		
		Box.FinReTF ();
		while (i < Block.Length) {
			Block [i].FinReTF ();			
			i++;
		}
		BlockManage.FinRe ();
	}
	
	public void LevelComplete()
	{
		bLvlComp = true;
		Buttons.ButtonsShow ();
		Analytics.PlayerCompleteLevel ();
		scoreOnLevel = PlayerPrefs.GetFloat ("scoreOnLevel" + levelNumb);
		// A run with no more touches than the best, or a level with no score saved yet, stores
		// touchNow as the new touchMin.
		if (touchNow <= touchMin || scoreOnLevel == 0) {
			touchMin = touchNow;
			PlayerPrefs.SetFloat ("touchMin" + levelNumb, touchMin);
			scoreOnLevel = 10 - (touchMin / 10);
			scoreOnLevel = Mathf.Clamp (scoreOnLevel, 0.1f, 10);
			PlayerPrefs.SetFloat ("scoreOnLevel" + levelNumb, scoreOnLevel);
		}
		// The shown score comes from touchMin, the level's best rather than this run. For example,
		// touchMin 25 gives 10 - 2.5 = 7.5, and 100 or more touches clamp to 0.1.
		scoreOnLevel = Mathf.Clamp (10 - (touchMin / 10), 0.1f, 10);
		ScorePlus.text = "Complete  +" + scoreOnLevel;

		// thisLevelComplete lets the global count rise only on this level's first completion.
		if (thisLevelComplete == 0) {
			thisLevelComplete++;
			levelsComplete++;
			PlayerPrefs.SetInt("thisLevelComplete" + levelNumb, thisLevelComplete);
			PlayerPrefs.SetInt("levelsComplete", levelsComplete);
		}
	}
}
