/*
 * Loads a language-specific background onto the attached GUITexture and scales its pixel inset to
 * the screen. Start maps the stored language position through lanPos to a resource number, loads
 * that texture, then scales the inset; Update reruns Start when restretch is set.
 */
using UnityEngine;

public class MyStretchGuiTexture : MonoBehaviour
{

	private Rect thisPixelInset ;
	private GUITexture thisTexture ;
	private int[] lanPos = new int[18];

	public float xScale ;
	public float yScale ;
	public bool stretchWidth;
	public bool ignoreYCenterAlign ;
	public bool restretch ;

	// Use this for initialization
	public void Start ()
	{
		lanPos[0] = 16;
		lanPos[1] = 3;
		lanPos[2] = 0;
		lanPos[3] = 0;
		lanPos[4] = 4;
		lanPos[5] = 1;
		lanPos[6] = 7;
		lanPos[7] = 6;
		lanPos[8] = 8;
		lanPos[9] = 2;
		lanPos[10] = 9;
		lanPos[11] = 15;
		lanPos[12] = 12;
		lanPos[13] = 13;
		lanPos[14] = 14;
		lanPos[15] = 5;
		lanPos[16] = 10;
		lanPos[17] = 11;
		// Only the first Start captures the inspector inset, so restretch reruns scale from it
		// instead of compounding earlier results.
		bool firstStart = thisTexture == null;
		thisTexture = GetComponent<GUITexture> ();
		int lanID = PlayerPrefs.GetInt ("LocalizationPos");
		if (lanID == 0) {
			PlayerPrefs.SetInt ("LocalizationPos", 3);
			Localization.language = Localization.knownLanguages [0];
			lanID = 3;
		}
		string name ;
		// lanID must be 1 to 18; for example 3 gives lanPos[2] 0, trueID 1 and the path
		// BG/NewBg/L01.
		int trueID = lanPos [lanID - 1] + 1;

		if (trueID < 10)
			name = "BG/NewBg/L0" + trueID;
		else
			name = "BG/NewBg/L" + trueID;
		Debug.Log ("name="+ name );
		thisTexture.texture = Resources.Load (name) as Texture2D;
		if (firstStart)
			thisPixelInset = thisTexture.pixelInset ;
		if(stretchWidth){
			if(!ignoreYCenterAlign)
			{
			// Height also scales by screen width, keeping the inset's aspect ratio, and y centres
			// it vertically.
			thisTexture.pixelInset = new Rect(thisPixelInset.x * xScale * Screen.width, (Screen.height - thisPixelInset.height * xScale*Screen.width)/2 ,
				thisPixelInset.width * xScale  *Screen.width, thisPixelInset.height * xScale *Screen.width );
			}else{
				thisTexture.pixelInset = new Rect(thisPixelInset.x * xScale * Screen.width, thisPixelInset.y * yScale * Screen.height ,
					thisPixelInset.width * xScale  *Screen.width, thisPixelInset.height * xScale *Screen.width );
			}
		}else{
			thisTexture.pixelInset = new Rect(thisPixelInset.x * xScale * Screen.width, thisPixelInset.y * yScale * Screen.height ,
				thisPixelInset.width * xScale  *Screen.width, thisPixelInset.height * yScale *Screen.height );
		}
	}

	void Update ()
	{
		if (restretch) {
			restretch = false ;
			Start ();
		}
	
	}
}
