using UnityEngine;

public class NGUIRes : MonoBehaviour {
	
	public Camera cam;
	// Use this for initialization
	void Start () {
		UIRoot root = this.gameObject.GetComponent<UIRoot>();
        root.manualHeight = 640;
        root.minimumHeight = 640;
        root.maximumHeight = 720;
	}
	
	// Update is called once per frame
	void Update () {
		// The larger of the two ratios wins. 2048x1536 gives 0.5; 1280x720 gives max(0.8, 1.067) =
		// 1.067.
		float k=1024f/Screen.width;
		float k1=768f/Screen.height;
		float max;
		if(k>k1)max=k;
		else max=k1;// if k>k1 then max=k ;else max=k1
		
		cam.orthographicSize=max;
	}
}
