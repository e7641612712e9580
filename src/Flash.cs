/*
 * Fades a sprite's alpha. FlashMake fades in if the sprite is fully transparent and fades out
 * otherwise, changing alpha by 0.025 per frame, so a full fade takes 40 frames.
 */
using UnityEngine;

public class Flash : MonoBehaviour {

	private SpriteRenderer sp;

	public bool bShow;
	public bool bHide;

	void Awake () {
		sp = GetComponent<SpriteRenderer> ();
	}

	public void FlashOnStartMenu()
	{
		sp.color = new Color (0, 0, 0, 1);
		FlashMake ();
	}

	public void FlashMake()
	{
		if (sp.color.a <= 0)
			bShow = true;
		else 
			bHide = true;		
	}

	void Update () {
		if (bShow == true) {
			sp.color = sp.color + new Color (0, 0, 0, 0.025f);
			if (sp.color.a >= 1f) {
				bShow = false;
			}
		}
		else if (bHide == true) {
			sp.color = sp.color - new Color (0, 0, 0, 0.025f);
			if (sp.color.a <= 0f) {
				bHide = false;
			}
		}
	}
}
