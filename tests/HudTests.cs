/*
 * Exercises the stage HUD and the components around it through the World helpers. Hud and Make
 * build the components, Frames and Seconds advance simulated time, and Logged and PlayerPrefs
 * expose the side effects. The tests cover pausing and resuming, option placement, the energy and
 * score displays, blinking signs, the stage countdown, the music setting and the recording
 * buttons. Several tests store a preference before building a component, because the expectations
 * depend on the component seeing that value from the start.
 */
using UnityEngine;
using Xunit;

public class HudTests : World
{
    [Fact]
    public void PauseStopsTheStageAndEndPauseBringsItBack()
    {
        UIStage hud = Hud();
        SetPausePage page = hud.PausePage.GetComponent<SetPausePage>();
        // One frame lets the HUD finish its start-up before pause is toggled.
        Frames(1);
        hud.SetPause();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(hud.bgm.mute);
        // Pausing is expected to hide every gameplay panel and the joystick together.
        Assert.False(hud.baseUIPanel.activeSelf || hud.topRPanel.activeSelf || hud.topLPanel.activeSelf || hud.bottomRPanel.activeSelf || hud.joystick.activeSelf);
        Assert.True(hud.PausePage.activeSelf && hud.PauseBack.activeSelf);

        page.GoOption();
        Assert.True(page.Option.activeSelf && !page.Pause.activeSelf);
        // The option backdrop sits at y -3599 normally and at 2708 once isLevelTwoOne is set, so
        // the flag must be set before GoOption is called again.
        Assert.Equal(new Vector3(0, -3599, 0), page.OptionBack.transform.localPosition);
        page.isLevelTwoOne = true;
        page.GoOption();
        Assert.Equal(new Vector3(0, 2708, 0), page.OptionBack.transform.localPosition);
        page.EndOption();
        Assert.True(page.Pause.activeSelf && !page.Option.activeSelf);

        // AudioState 0 means music on, so EndPause should unmute; the top-left panel is not
        // checked on resume.
        PlayerPrefs.SetInt("AudioState", 0);
        page.EndPause();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(hud.bgm.mute);
        Assert.True(hud.baseUIPanel.activeSelf && hud.topRPanel.activeSelf && hud.joystick.activeSelf && hud.bottomRPanel.activeSelf);
        Assert.False(hud.PausePage.activeSelf || hud.PauseBack.activeSelf);
    }

    [Fact]
    public void PausePageQuitAsksThenGoesToTheMenu()
    {
        // Time scale is zeroed to mimic a paused game; confirming the quit must restore it to 1,
        // and the menu scene loads a frame later.
        SetPausePage page = Make<SetPausePage>("PausePage");
        Time.timeScale = 0;
        page.Quit();
        Assert.True(page.ComPop.activeSelf);
        page.ClosePop();
        Assert.False(page.ComPop.activeSelf);
        page.Quit();
        page.YesPop();
        Assert.False(page.ComPop.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Frames(1);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(1136, -80f)]
    [InlineData(960, -30f)]
    [InlineData(2048, 0f)]
    [InlineData(800, 7f)]
    public void PauseButtonIsPlacedByScreenWidth(int width, float x)
    {
        Screen.SetResolution(width, 640, true);
        // The button starts at x 7; widths 1136, 960 and 2048 move it to -80, -30 and 0, while 800
        // leaves it where it was.
        PauseEvent pause = Make<PauseEvent>("Pause", p => p.Btn1.transform.localPosition = new Vector3(7, 0, 0));
        Frames(1);
        Assert.Equal(new Vector3(x, 0, 0), pause.Btn1.transform.localPosition);
    }

    [Theory]
    [InlineData(false, 300, 0.5f)]
    [InlineData(true, 400, 0.5f)]
    [InlineData(true, 800, 1f)]
    public void EnergyBarsShowLifeOverTheLevelsStartingLife(bool levelTwo, int life, float fill)
    {
        // Fill is life over the level's starting life: 300 gives 0.5 on level one, so that level
        // starts at 600; on level two 400 gives 0.5 and 800 gives 1, so it starts at 800.
        UIStage hud = Hud(levelTwo);
        hud.SetEnergyNew(life);
        Assert.Equal(fill, hud.energyBarNew.value);
        Assert.Equal(fill, hud.shieldBar.value);
        Assert.Equal(new Color(0.4f, 1, 1, 1), hud.sBarSprNew.color);
        // At 99 life the shield sprite turns translucent red instead of cyan.
        hud.SetEnergyNew(99);
        Assert.Equal(new Color(1, 0, 0, 0.7f), hud.sBarSprNew.color);
        // SetEnergy drives the older bar with the same ratio.
        hud.SetEnergy(life);
        Assert.Equal(fill, hud.energyBar.value);
    }

    [Fact]
    public void ScoreShowsTenDigitsAndSignsBlinkThenHide()
    {
        UIStage hud = Hud();
        hud.SetScore(1234);
        // The score is zero-padded to ten digits, so 1234 shows six zeros before it.
        Assert.Equal("0000001234", hud.scorelbl.text);

        hud.SetRightTurnSign();
        hud.SetWarningSign();
        // Midway through the blink both signs are partly visible; the warning sign peaks lower,
        // under 0.3, and the untouched left sign stays at 1.
        Seconds(0.75f);
        Assert.InRange(hud.rightSign.alpha, 0.01f, 0.99f);
        Assert.InRange(hud.warningSign.alpha, 0.01f, 0.29f);
        Assert.Equal(1f, hud.leftSign.alpha);
        // Two seconds later the blink tween has been removed and both signs are left hidden.
        Seconds(2);
        Assert.Null(hud.rightSign.GetComponent<TweenAlpha>());
        Assert.Equal(0f, hud.rightSign.alpha);
        Assert.Equal(0f, hud.warningSign.alpha);
    }

    [Theory]
    [InlineData(false, "00", "01")]
    [InlineData(true, "01", "01")]
    public void StageTimerCountsDownThenClearsTheStageAndLeaves(bool levelTwoOne, string mm, string ss)
    {
        // The alarm is 1.5 seconds; the fade sprite starts transparent and the completion panel
        // hidden so the test can see both change.
        StageTimer timer = Make<StageTimer>("Timer", t =>
        {
            t.alarm = 1.5f;
            t.scenename = "2to3Bridge";
            t.isLevelTwoOne = levelTwoOne;
            t.fadeOut.AddComponent<UISprite>().alpha = 0;
            t.completePnl.SetActive(false);
        });
        // After one short frame the display reads 00:01 for a 1.5 second alarm, or 01:01 with
        // isLevelTwoOne.
        Frames(1, 0.05f);
        Assert.Equal(mm, timer.lblmm.text);
        Assert.Equal(ss, timer.lblss.text);
        // Past the alarm the stage is cleared, StopGame is stored as 1 and the panel appears.
        Seconds(1.6f);
        Assert.True(timer.stageClear);
        Assert.Equal(1, PlayerPrefs.GetInt("StopGame"));
        Assert.True(timer.completePnl.activeSelf);
        // Around 2.4 seconds the fade is under way and no scene has loaded; by 3 seconds the named
        // scene is loaded.
        Seconds(0.8f);
        Assert.InRange(timer.fadeOut.GetComponent<UISprite>().alpha, 0.1f, 0.9f);
        Assert.Equal("", Application.loadedLevelName);
        Seconds(0.6f);
        Assert.Equal("2to3Bridge", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    [InlineData(2, true)]
    public void MusicFollowsTheAudioSetting(int audioState, bool muted)
    {
        // AudioState 0 plays music, while 1 and 2 both mute it; bgm starts in the opposite state
        // so a change is visible.
        PlayerPrefs.SetInt("AudioState", audioState);
        OtherFunction other = Make<OtherFunction>("Other", o => o.bgm.mute = !muted);
        Frames(1);
        Assert.Equal(muted, other.bgm.mute);
    }

    [Fact]
    public void RecordButtonsFollowTheRecordingAndStopSharesTheScore()
    {
        // An isRecording value of 1 at build time shows the recording button, and the stored flag
        // then follows StopRecord and StartRecord.
        PlayerPrefs.SetInt("isRecording", 1);
        UIStage hud = Hud();
        Assert.True(hud.everyPlayRecording.activeSelf && !hud.everyPlayRecord.activeSelf);
        hud.StopRecord();
        Assert.True(hud.everyPlayRecord.activeSelf && !hud.everyPlayRecording.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("isRecording"));

        hud.StartRecord();
        Assert.Equal(1, PlayerPrefs.GetInt("isRecording"));
        Assert.Equal(new Color(1, 1, 1, 1), hud.everyPlayRecording.GetComponent<UISprite>().color);
        Assert.True(hud.everyPlayRecording.activeSelf && !hud.everyPlayRecord.activeSelf);
        hud.pre.text = "Score";
        PlayerPrefs.SetInt("Player Score", 4321);
        // Stopping logs the replay call with Player Score and the text of the pre label.
        hud.StopRecord();
        Assert.True(Logged("Everyplay.PlayLastRecording myscore= 4321 , post=, pre=Score"));
    }

    [Fact]
    public void ClearRecorderStopsARecordingAndSharesItWithLevelAndScore()
    {
        // The status text reads Not uploading before the first frame.
        EveryPlay4Clear recorder = Make<EveryPlay4Clear>("Recorder");
        GUIText status = recorder.GetComponentInChildren<GUIText>();
        Assert.Equal("Not uploading", status.text);
        Frames(1);
        PlayerPrefs.SetInt("Player Score", 900);
        // On this component StartRecord opens sharing at once with the stored score, finishes with
        // a completed upload and stores a thumbnail.
        recorder.StartRecord();
        Assert.True(Logged("Everyplay.ShowSharingModal level=level1, level_name=level_name1, post=, pre=, score=900"));
        Assert.Equal("Upload 1 completed.", status.text);
        Assert.NotNull(typeof(EveryPlay4Clear).GetField("previousThumbnail", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(recorder));

        // The recorder is expected to outlive the scene change and reset its status within about
        // two seconds; a destroyed Unity object would test false here.
        Application.LoadLevel("Stage02");
        Seconds(2.1f);
        Assert.True(recorder);
        Assert.Equal("Not uploading", status.text);
        Call(recorder, "ThumbnailReadyAtFilePath", "/no/such/thumbnail.png");
        Assert.True(Logged("Thumbnail loading failed: No thumbnail at /no/such/thumbnail.png"));
        // Progress of 0.427 is shown as a whole percent, rounded to 43.
        Call(recorder, "UploadDidProgress", 7, 0.427f);
        Assert.Equal("Upload 7 is 43% completed.", status.text);
    }
}
