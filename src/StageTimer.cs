using UnityEngine;
using System.Collections;

/// <summary>
/// Stage countdown: alarm drops by frame time and the labels show it as minutes and seconds. When
/// it reaches zero, the stage is cleared once, a fade runs and the named scene loads.
/// </summary>
public class StageTimer : MonoBehaviour {

    public float alarm;
	
    public string scenename;
    public GameObject completePnl;
    public GameObject fadeOut;
    public UILabel lblmm;

    public UILabel lblss;

    public bool isLevelTwoOne;

    private bool clear = false;

    public bool stageClear = false;
    private float timer;
	void Update () {

        if (alarm > 0)
        {
            alarm -= Time.deltaTime;
        }
        else
        {
            alarm = 0.0f;
            // The clear flag stops the zero branch from starting the clear sequence again on every
            // later frame.
            if (clear == false)
            {
                NextStageReal();
                clear = true;
            }
        }
	    if (isLevelTwoOne == false) {
	        // 125.4 seconds shows as 02 and 05.
	        lblmm.text = Mathf.FloorToInt(alarm / 60).ToString("00");
	        lblss.text = Mathf.FloorToInt(alarm % 60).ToString("00");
	    } else {
	        // This mode shows one minute more than remains, so 30 seconds reads 01:30.
	        float tAlarm = alarm + 60.0f;
            lblmm.text = Mathf.FloorToInt(tAlarm / 60).ToString("00");
	        lblss.text = Mathf.FloorToInt(tAlarm % 60).ToString("00");
	    }
    }

    public void NextStage() {        
    }

    public void NextStageReal() {
        alarm = 0;
        stageClear = true;
        StartCoroutine(cNextStage());
    }

    //stage clear
    public IEnumerator cNextStage() {
        PlayerPrefs.SetInt("StopGame", 1);
        completePnl.SetActive(true);
        yield return new WaitForSeconds(0.2f);

        TweenAlpha ta = fadeOut.AddComponent<TweenAlpha>();
		ta.to = 1f;
		ta.from = 0;
		ta.duration = 1f;
		// When the fade ends, the tween calls SetNextStage on this object, which waits 0.1 s and
		// then loads scenename.
		ta.callWhenFinished = "SetNextStage";
        ta.eventReceiver = gameObject;
    }


    IEnumerator SetNextStage() {
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel(scenename);
    }
}
