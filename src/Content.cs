using UnityEngine;

public class Content : MonoBehaviour {

	// Use this for initialization
	void Start () {
		RectTransform rtf = GetComponent<RectTransform>();
		// Places the content 200 units down when the scene starts.
		rtf.localPosition = new Vector3 (0, -200, 0);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
