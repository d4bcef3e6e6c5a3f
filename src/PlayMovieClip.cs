/*
 * Plays a full-screen movie whose file name is built from a stored language position. It then
 * either restores the scene's backdrop objects or, after a fixed wait, loads a named next scene.
 * Awake picks between the two coroutines by justplay. Both coroutines call getLocalName, which
 * reads the LocalizationPos preference and may seed it.
 */
using UnityEngine;
using System.Collections;

public class PlayMovieClip : MonoBehaviour {

	public enum extensiontype {
		mp4,
	}

	public bool justplay;
	public string movieFileName;			//enter the file name with the extension.
	private string localMovieName;
	public extensiontype extension;			//file extension type selection
	public string NextSceneTitle;			//Name of the next scene after the video has played
	public string goal;

	public UILabel lbl;
	public GameObject blackout;
	public GameObject bck;


	/// <summary>
	/// Maps a stored position, counted from 1, to a zero-based clip number; getLocalName refills it
	/// on every call.
	/// </summary>
	int[] lanPos = new int[18];

	void Awake() {

		Screen.SetResolution (1280, 720, true);


		if(justplay) {
			StartCoroutine(OnlyPlayClip());
		}
		else {
			lbl.alpha = 0;
			StartCoroutine(PlayClip());	//function that does the magic.
		}
	}


	public string getLocalName() {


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


		// A stored value of 0 counts as unset: it is saved as 3 and the first known language is
		// selected. Positions are expected to run from 1 to 18 so they can index lanPos.
		int pos = PlayerPrefs.GetInt("LocalizationPos");
		if(pos == 0) {
			PlayerPrefs.SetInt("LocalizationPos", 3);
			Localization.language = Localization.knownLanguages[0];
			pos = 3;
		}



		string movie;
		int lanNo = lanPos[pos-1]+1;		// 파일 이름.

		if(movieFileName.Equals("Level_01")) {

			// Pads to two digits: lanPos[2] is 0, so position 3 gives lanNo 1 and "Level_01_L01",
			// while lanNo 16 gives "Level_01_L16".
			if(lanNo < 10) {
				movie = "Level_01_L0"+lanNo;
			}
			else {
				movie = "Level_01_L"+lanNo;
			}

		}
		else {
			movie = movieFileName;
		}

		return movie;
	}

	IEnumerator OnlyPlayClip() {

		blackout.SetActive(true);
		bck.SetActive(false);

		yield return null;

		string ex = string.Empty;		// 확장자 가져오는 부분.
		switch(extension) {
		case extensiontype.mp4:
			ex = ".mp4";
			break;
		}

		localMovieName = getLocalName();

		Debug.Log("File " + localMovieName + ex + " is at" + Resources.Load("StreamingAssets/" + localMovieName + ex));

		Handheld.PlayFullScreenMovie(localMovieName + ex, Color.black, FullScreenMovieControlMode.Hidden);		// 실제 비디오 재생 부분


		yield return null;


		blackout.SetActive(false);
		bck.SetActive(true);
	}



	IEnumerator PlayClip()
	{

		string ex = string.Empty;		// 확장자 가져오는 부분.
		switch(extension)
		{
		case extensiontype.mp4:
			ex = ".mp4";
			break;
		}

		localMovieName = getLocalName();

		Debug.Log("File " + movieFileName + ex + " is at" + Resources.Load("StreamingAssets/" + localMovieName + ex));

		lbl.alpha = 0;

		yield return null;

		Handheld.PlayFullScreenMovie(localMovieName + ex, Color.black, FullScreenMovieControlMode.Hidden);		// 실제 비디오 재생 부분

		// The label is hidden before playback; a tween from 1 to 1 over 0.1 seconds makes it fully
		// visible once the movie call returns.
		TweenAlpha ta = lbl.gameObject.AddComponent<TweenAlpha>();
		ta.from = 1;
		ta.to = 1;
		ta.duration = 0.1f;

		yield return new WaitForSeconds(3);

		Application.LoadLevel(NextSceneTitle);	// 실행된 후 다음 씬을 불러 온다.


	}
}
