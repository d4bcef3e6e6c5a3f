/*
 * Checks the loading screens and video screens shown between stages. Bridge screens are built
 * inactive, wired and then activated, so their start-up finds every field set; the test reads
 * their parts by name through Field. The movie and caption tests check the logged playback call,
 * the label and goal fades, and the delayed scene load.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LoadingTests : World
{
    /// <summary>
    /// Reads a public instance field by name and casts it; an unknown name makes GetField return
    /// null, so the call throws.
    /// </summary>
    static T Field<T>(Component script, string name)
    {
        return (T)script.GetType().GetField(name).GetValue(script);
    }

    [Theory]
    [InlineData(typeof(Logo0to1), 0, "Stage01Intro", -300f, -285f)]
    [InlineData(typeof(Logo1to2), 1, "Stage02Intro", 0f, 0f)]
    [InlineData(typeof(Logo2to3), 2, "Stage03Intro", -270f, -270f)]
    public void BridgeScreenFillsItsBarThenOffersPlay(Type screen, int state, string intro, float keinX, float keinY)
    {
        Screen.SetResolution(1136, 640, true);
        GameObject go = new GameObject("Bridge");
        // The object stays inactive so that Awake and OnEnable run only after Wire and the
        // GUITexture are in place.
        go.SetActive(false);
        Component bridge = go.AddComponent(screen);
        Wire(bridge);
        Field<GameObject>(bridge, "BG").AddComponent<GUITexture>();
        go.SetActive(true);
        UIProgressBar bar = Field<UIProgressBar>(bridge, "bar");
        UILabel label = Field<UILabel>(bridge, "ProgressLabel");
        GameObject kein = Field<GameObject>(bridge, "Kein"), play = Field<GameObject>(bridge, "Btn");

        // After one frame the character sits at its per-screen spot facing 182 degrees, and the
        // backdrop covers the full 1136 by 640 screen.
        Frames(1);
        Assert.Equal(new Vector3(keinX, keinY, 0), kein.transform.localPosition);
        Assert.Equal(new Rect(0, 0, 1136, 640), Field<GameObject>(bridge, "BG").GetComponent<GUITexture>().pixelInset);
        Assert.Equal(182f, kein.transform.localEulerAngles.y, 2);
        // At 100 frames the bar is half full, so it fills by about 1/200 each frame; the label may
        // round to 49 or 50 percent, and CurState is still unset.
        Frames(99);
        Assert.Equal(0.5f, bar.value, 3);
        Assert.Matches("^(49|50) %$", label.text);
        Assert.False(play.activeSelf);
        Assert.Equal(-1, PlayerPrefs.GetInt("CurState", -1));

        // By frame 201 the bar is full, the play button shows and CurState holds the screen's
        // stage index.
        Frames(101);
        Assert.Equal(1f, bar.value);
        Assert.Equal("100 %", label.text);
        Assert.True(play.activeSelf);
        Assert.Equal(state, PlayerPrefs.GetInt("CurState", -1));

        go.SendMessage("PlayBtn");
        Assert.False(play.activeSelf);
        Frames(1);
        Assert.Equal(intro, Application.loadedLevelName);
    }

    [Fact]
    public void IntroMoviePlaysLocalizedThenShowsTheLabelAndLoadsTheStage()
    {
        PlayerPrefs.SetInt("LocalizationPos", 1);
        Screen.SetResolution(960, 640, true);
        // LocalizationPos 1 picks the _L17 movie, and building the clip is expected to reset the
        // screen width to 1280.
        PlayMovieClip clip = Make<PlayMovieClip>("Movie", m => { m.movieFileName = "Level_01"; m.NextSceneTitle = "Stage02"; });
        Assert.Equal(1280, Screen.width);
        Assert.Equal(0f, clip.lbl.alpha);
        Frames(1, 0.05f);
        Assert.True(Logged("Handheld.PlayFullScreenMovie Level_01_L17.mp4 Hidden"));
        // The label fades in within a second, and the next scene loads between one and three
        // seconds after that.
        Seconds(1);
        Assert.Equal(1f, clip.lbl.alpha);
        Assert.Equal("", Application.loadedLevelName);
        Seconds(2);
        Assert.Equal("Stage02", Application.loadedLevelName);
    }

    [Fact]
    public void IntroMovieJustPlayedHidesTheBackdropWhilePlaying()
    {
        PlayMovieClip clip = Make<PlayMovieClip>("Movie", m => { m.justplay = true; m.movieFileName = "Ending"; });
        // With justplay the blackout shows first and the backdrop takes its place a frame after
        // playback starts; LocalizationPos becomes 3 and no scene loads.
        Assert.True(clip.blackout.activeSelf);
        Assert.False(clip.bck.activeSelf);
        Frames(1);
        Assert.True(Logged("Handheld.PlayFullScreenMovie Ending.mp4"));
        Assert.Equal(3, PlayerPrefs.GetInt("LocalizationPos"));
        Frames(1);
        Assert.False(clip.blackout.activeSelf);
        Assert.True(clip.bck.activeSelf);
        Seconds(4);
        Assert.Equal("", Application.loadedLevelName);
    }

    [Fact]
    public void CaptionScreenFadesTheGoalInAndOutThenLoadsTheNextScene()
    {
        PlayWebVideo video = Make<PlayWebVideo>("Caption", v =>
        {
            v.gui = Obj("Video").AddComponent<GUITexture>();
            v.nextSceneName = "Stage01";
        });
        video.goal.alpha = 0;
        // The video texture is destroyed on the first frame.
        Frames(1, 0.05f);
        Assert.True(video.gui == null);
        Seconds(1);
        Assert.Equal(1f, video.goal.alpha);
        // The goal fades in over the first second and is fading out at 2.25 seconds; the scene
        // loads by about 2.6 seconds.
        Seconds(1.25f);
        Assert.InRange(video.goal.alpha, 0.01f, 0.99f);
        Assert.Equal("", Application.loadedLevelName);
        Seconds(0.3f);
        Assert.Equal("Stage01", Application.loadedLevelName);
    }

    [Fact]
    public void ClearStageVideoRemovesItsTextureAndStopHidesTheButton()
    {
        PlayClearStageWeb web = Make<PlayClearStageWeb>("ClearVideo");
        GUITexture texture = web.gui;
        Frames(1);
        // A destroyed GUITexture tests false.
        Assert.False(texture);
        GameObject button = Obj("Skip");
        web.StopVideo(button);
        Assert.False(button.activeSelf);
    }
}
