/*
 * Runs an options screen with three tabs. Each tab button calls ChangeBtnImg and ChangePage with
 * the same index, so that button is highlighted and only its page is shown; the audio tab also
 * redraws the saved audio choice. Audio1 to Audio3 store 0, 1 or 2 under the PlayerPrefs key
 * AudioState. When isOption is set, they also unmute bgm for 0 and mute it for 1 and 2.
 */
using UnityEngine;

public class OptionEvent : MonoBehaviour {

	public bool isOption;
	private static bool IsUserInfoLoaded = false;
	
	public AudioSource bgm;
	public GameObject Btn1;
	public GameObject Btn2;
	public GameObject Btn;
	public UISprite Back;
	public UIPanel List;
	public GameObject Scroll;
	public UISprite[] BtnImg = new UISprite[4];
	public UISprite[] AudioImg = new UISprite[4];
	public UILabel[] BtnLabel = new UILabel[4];
	public UILabel[] AudioLabel = new UILabel[4];
	public GameObject[] Page = new GameObject[4];
	public UILabel SocialLabel;
	public UILabel TextLabel;
	public GameObject FaceBtn;
	public GameObject TwitterBtn;
	public GameObject WeBtn;
	

	private int	localization_;
	private static bool IsFriendsInfoLoaded ;
	private static bool IsAuthenticated;
	void SetInit() {
		enabled = true;
	}
	/// <summary>
	/// A time scale of 0 stops scaled time and FixedUpdate until focus returns.
	/// </summary>
	void OnHideUnity(bool isGameShown) {
        if (!isGameShown) {
            // pause the game - we will need to hide
            Time.timeScale = 0;
        } else {
            // start the game back up - we're getting focus again
            Time.timeScale = 1;
        }
    }

	void Start ()
	{
		SocialLabel.text = "Log into your social media account to share this game with friends";
		ChangeBtnImg(0);
		ChangePage(0);		
		// GetInt returns 0 for a key never saved, so on a first run choice 0 shows as on.
		int audioState = PlayerPrefs.GetInt("AudioState");
		ChangeAudioImg( audioState);
		Debug.Log (Application.systemLanguage);
		FaceBtn.SetActive(true);
		TwitterBtn.SetActive(true);
		WeBtn.SetActive(false);
	}

	void Update ()
	{

	}

	/// <summary>
	/// Loops over indices 0 to 2 only: idx gets the plain sprite and a white label, the others get
	/// the pushed sprite and a yellowish tint, so an idx outside 0..2 draws all three as
	/// unselected.
	/// </summary>
	public void ChangeBtnImg( int idx )
	{
		for( int i = 0; i < 3; i++)
		{
			if( i == idx)
			{
				BtnImg[i].spriteName = "button";
				BtnLabel [ i ].color = new Color( 1, 1, 1);
			}
			else
			{
				BtnImg[i].spriteName ="button_pushed";
				BtnLabel [ i ].color = new Color( 0.85f, 0.85f, 0.39f);
			}
		}

	}

	/// <summary>
	/// The same scheme as ChangeBtnImg, so a stored value outside 0..2 shows all three toggles off.
	/// </summary>
	public void ChangeAudioImg( int idx )
	{
		for( int i = 0; i < 3; i++)
		{
			if( i == idx)
			{
				AudioImg[i].spriteName = "Game_option_on";
				AudioLabel [ i ].color = new Color( 1, 1, 1);
			}
			else
			{
				AudioImg[i].spriteName ="Game_option_off";
				AudioLabel [ i ].color = new Color( 0.85f, 0.85f, 0.39f);
			}
		}		
	}

	/// <summary>
	/// With idx in 0..2, exactly one of the first three pages is left active.
	/// </summary>
	public void ChangePage( int idx )
	{
		for( int i = 0; i < 3; i++)
		{
			if( i == idx)
			{
				Page[i].SetActive( true );
			}
			else
			{
				Page[i].SetActive( false );
			}
		}
	}

	public void AudioBtn()
	{
		ChangeBtnImg(0);
		ChangePage(0);
		int audioState = PlayerPrefs.GetInt("AudioState");
		ChangeAudioImg( audioState);
	}


	public void SocialBtn()
	{
		ChangeBtnImg(1);
		ChangePage(1);
	}

	public void LanguageBtn()
	{
		ChangeBtnImg(2);
		ChangePage(2);
	}

	public void BackBtn()
	{
		Application.LoadLevel("Menu");
	}

	public void TermsBtn()
	{
		Application.OpenURL("http://cloud.example/game/privacypolicy/");
	}

	public void PrivacyBtn()
	{
		Application.OpenURL("http://cloud.example/game/privacypolicy/");
	}

	/// <summary>
	/// The mute applies only when isOption is set, but the choice is saved either way, and AudioBtn
	/// or Start later redraws the toggles from it.
	/// </summary>
	public void Audio1()
	{
		if(isOption)
		{
			bgm.mute = false;
		}
		ChangeAudioImg(0);
		PlayerPrefs.SetInt("AudioState",0);
	}
	/// <summary>
	/// Audio2 and Audio3 both mute; they differ only in which toggle is lit and the stored value.
	/// </summary>
	public void Audio2()
	{
		if(isOption)
		{
			bgm.mute = true;
		}
		ChangeAudioImg(1);
		PlayerPrefs.SetInt("AudioState",1);
	}
	public void Audio3()
	{
		if(isOption)
		{
			bgm.mute = true;
		}
		ChangeAudioImg(2);
		PlayerPrefs.SetInt("AudioState",2);
	}

	public UILabel facebookLabel;
	public UILabel TwitterLabel;
	public GameObject facebookSprite;

	public void FaceBook()
	{
	}
	public void Twitter()
	{

	}
}
