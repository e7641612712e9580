/*
 * Slides a UI panel in or out. ButtonsShow and ButtonsHide set a flag that Update follows, easing
 * the local position toward x 0 or x 500 by a fraction of the remaining distance each frame.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {

	private RectTransform rtf;

	public bool bShow;
	public bool bHide;
	
	// Use this for initialization
	void Start () {
		rtf = GetComponent<RectTransform> ();
	}

	public void ButtonsShow()
	{
		bShow = true;
		bHide = false;
	}

	public void ButtonsHide()
	{
		bHide = true;
		bShow = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (bShow == true) {
			rtf.localPosition = Vector3.Slerp(rtf.localPosition, new Vector3(0, 0, 0), Time.deltaTime * 3);
				
		} else if (bHide == true) {
			rtf.localPosition = Vector3.Slerp(rtf.localPosition, new Vector3(500, 0, 0), Time.deltaTime * 3);
		}
	}
}
