using UnityEngine;

public class NGUIRes : MonoBehaviour {
	
	public Camera cam;
	// Use this for initialization
	void Start () {
		UIRoot root = GetComponent<UIRoot>();
        root.manualHeight = 640;
        root.minimumHeight = 640;
        root.maximumHeight = 720;
	}
	
	// Update is called once per frame
	void Update () {
		// The larger of the two ratios wins. 2048x1536 gives 0.5; 1280x720 gives max(0.8, 1.067) =
		// 1.067.
		float widthRatio=1024f/Screen.width;
		float heightRatio=768f/Screen.height;
		float max;
		if(widthRatio>heightRatio)max=widthRatio;
		else max=heightRatio;// if widthRatio>heightRatio then max=widthRatio ;else max=heightRatio
		
		cam.orthographicSize=max;
	}
}
