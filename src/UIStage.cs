/*
 * Stage HUD controller: it scales the shield and energy bars by a starting life of 600 or 800,
 * blinks the turn and warning signs with temporary alpha tweens, pauses by stopping time and
 * swapping panels, and switches Everyplay recording on and off. The recording flag lives in
 * PlayerPrefs, so Awake restores the matching record or recording button when a stage loads. Music
 * comes from bgm in UIStageMain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIStage : UIStageMain
{
    public UISprite leftSign;
    public UISprite rightSign;

    /// <summary>
    /// Read in Awake: true gives a starting life of 800 and false gives 600, and every bar divides
    /// by it.
    /// </summary>
    public bool isLevelTwo;
    private int initLife_;

    private static int initLifeType1_ = 600;
    private static int initLifeType2_ = 800;

    private bool isRecording;

    public UISprite warningSign;
    public GameObject everyPlayRecord;
    public GameObject everyPlayRecording;

    public UILabel pre;
    public UILabel post;
    public UIProgressBar energyBarNew;
    public UISprite sBarSprNew;
    public UISprite sBarSprRedNew;

    public UIProgressBar shieldBar;
    public UISprite sBarSpr;

    public UIProgressBar energyBar;
    public UISprite eBarSpr;

    public GameObject PauseBack;
    public GameObject PausePage;

    public GameObject PopPanel;
    public GameObject pauseMenu;

    public GameObject baseUIPanel;
    public GameObject topRPanel;
    public GameObject topLPanel;
    public GameObject bottomRPanel;
    public GameObject pauseUIPanel;
    public GameObject joystick;

    public UILabel scorelbl;

    void Awake()
    {
        if (isLevelTwo) {
            initLife_ = initLifeType2_;
        } else {
            initLife_ = initLifeType1_;
        }

        // A pref of 0 shows the record button and hides the recording one; any other value does
        // the reverse.
        if (PlayerPrefs.GetInt("isRecording") == 0) {
            everyPlayRecord.SetActive(true);
            everyPlayRecording.SetActive(false);

            UISprite recordSprite = everyPlayRecord.GetComponent<UISprite>();
            recordSprite.color = new Color(1,1,1,1);

            UISprite recordingSprite = everyPlayRecording.GetComponent<UISprite>();
            recordingSprite.color = new Color(0, 0, 0, 0);
        } else {
            UISprite recordSprite = everyPlayRecord.GetComponent<UISprite>();
            recordSprite.color = new Color(0,0,0,0);

            UISprite recordingSprite = everyPlayRecording.GetComponent<UISprite>();
            recordingSprite.color = new Color(1,1,1,1);

            everyPlayRecord.SetActive(false);
            everyPlayRecording.SetActive(true);
        }
    }

    
    /// <summary>
    /// Both turn-sign entry points run the same blink on a different sprite.
    /// </summary>
    public void SetLeftTurnSign()
    {
        StartCoroutine(SetTurnSign(leftSign));
    }
    public void SetRightTurnSign()
    {
        StartCoroutine(SetTurnSign(rightSign));
    }
    public void SetWarningSign()
    {
        StartCoroutine(SetRedWarningSign(warningSign));
    }

    /// <summary>
    /// Blinks the sign from 1 to 0 and back every half second for 2.5 seconds, then removes the
    /// tween and leaves the sign hidden; each call adds its own tween.
    /// </summary>
    IEnumerator SetTurnSign(UISprite sign)
    {
        TweenAlpha option = sign.gameObject.AddComponent<TweenAlpha>();
        option.from = 1;
        option.to = 0;
        option.method = UITweener.Method.Linear;
        option.style = UITweener.Style.PingPong;
        option.duration = 0.5f;
        yield return new WaitForSeconds(2.5f);
        
        
        Destroy(option);
        sign.alpha = 0;
    }

    /// <summary>
    /// Same blink as the turn signs but fainter, starting from 0.3 alpha, with a 1-second cycle.
    /// </summary>
    IEnumerator SetRedWarningSign(UISprite sign)
    {
        TweenAlpha option = sign.gameObject.AddComponent<TweenAlpha>();
        option.from = 0.3f;
        option.to = 0;
        option.method = UITweener.Method.Linear;
        option.style = UITweener.Style.PingPong;
        option.duration = 1f;
        yield return new WaitForSeconds(2.5f);
        

        Destroy(option);
        sign.alpha = 0;
    }

    public void SetEnergyNew(int count)
    {
        SetShield(count);
        // A life of 300 out of 600 gives 0.5; the shield bar has already been updated with the
        // same value.
        energyBarNew.value = (float)count / initLife_;

        // Removes any tween left on the sprite so the bar stays fully visible.
        if (sBarSprNew.gameObject.GetComponent<TweenAlpha>()) {
            Destroy(sBarSprNew.gameObject.GetComponent<TweenAlpha>());
        }
        sBarSprNew.alpha = 1;

        // Below 100 the bar turns translucent red; otherwise it is cyan.
        if(count < 100)
            sBarSprNew.color = new Color(1,0,0,0.7f);
        else
            sBarSprNew.color = new Color(0.4f,1,1,1);
    }


    /// <summary>
    /// Uses the same scale as SetEnergyNew: count divided by starting life, with any leftover tween
    /// removed.
    /// </summary>
    public void SetShield(int count)
    {
        shieldBar.value = (float)count / initLife_;

        if (sBarSpr.gameObject.GetComponent<TweenAlpha>()) {
            Destroy(sBarSpr.gameObject.GetComponent<TweenAlpha>());
        }
        sBarSpr.alpha = 1;
    }

    public void SetEnergy(int count)
    {
        energyBar.value = (float)count / initLife_;
        if (eBarSpr.gameObject.GetComponent<TweenAlpha>()) {
            Destroy(eBarSpr.gameObject.GetComponent<TweenAlpha>());
        }
        eBarSpr.alpha = 1;

    }
    
    public void SetPause()
    {
        bgm.mute = true;
        // A time scale of 0 makes Time.deltaTime 0 and stops FixedUpdate while the game is paused.
        Time.timeScale = 0;
        baseUIPanel.SetActive(false);

        topRPanel.SetActive(false);
        topLPanel.SetActive(false);
        
        bottomRPanel.SetActive(false);
        joystick.SetActive(false);

        PausePage.SetActive(true);
        PausePage.GetComponent<SetPausePage>().SetOrderPanel(gameObject);
        PauseBack.SetActive(true);
        // The backdrop is moved to the world origin each time it is shown.
        PauseBack.transform.position = Vector3.zero;
    }

    public void SetRecord()
    {
    }

    public void StartRecord()
    {
        UISprite recordSprite = everyPlayRecord.GetComponent<UISprite>();
        recordSprite.color = new Color(0,0,0,0);

        UISprite recordingSprite = everyPlayRecording.GetComponent<UISprite>();
        recordingSprite.color = new Color(1,1,1,1);

        everyPlayRecord.SetActive(false);
        everyPlayRecording.SetActive(true);

        // Saving 1 makes the next stage's Awake show the recording button.
        PlayerPrefs.SetInt("isRecording", 1);
        isRecording = true;
        Everyplay.StartRecording();
    }

    public void StopRecord()
    {      
        PlayerPrefs.SetInt("isRecording", 0);
        UISprite recordSprite = everyPlayRecord.GetComponent<UISprite>();
        recordSprite.color = new Color(1,1,1,1);

        UISprite recordingSprite = everyPlayRecording.GetComponent<UISprite>();
        recordingSprite.color = new Color(0,0,0,0);

        everyPlayRecord.SetActive(true);
        everyPlayRecording.SetActive(false);

        isRecording = false;

        // Metadata is set before StopRecording, and the last recording is then played back; the
        // score is padded with spaces.
        Everyplay.SharedInstance.SetMetadata("pre", pre.text);
        Everyplay.SharedInstance.SetMetadata("post", post.text);

        Everyplay.SharedInstance.SetMetadata("myscore", " " + PlayerPrefs.GetInt("Player Score") + " ");

        Everyplay.StopRecording();
        Everyplay.PlayLastRecording();
    }

    public void EndPause(GameObject p)
    {
        // Music is restored through OtherFunction.SetBgm on this object, which must carry that
        // component; time resumes last.
        GetComponent<OtherFunction>().SetBgm();
        PausePage.SetActive(false);
        PauseBack.SetActive(false);

        topRPanel.SetActive(true);
        topLPanel.SetActive(true);
        baseUIPanel.SetActive(true);
        joystick.SetActive(true);
        bottomRPanel.SetActive(true);
        Time.timeScale = 1;
    }
    
    public void SetScore(int score)
    {
        // Ten digits, zero-padded, so 1234 shows as 0000001234.
        scorelbl.text = score.ToString("0000000000");
    }
}
