using UnityEngine;

public class PlayClearStageWeb : MonoBehaviour {
	
	public GUITexture gui;
	private bool bvEnd;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void StopVideo(GameObject btn){
		btn.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// The flag makes the texture get destroyed once, on the first frame.
		if(!bvEnd){
			bvEnd = true;
			Destroy(gui);
		}
	}
}
