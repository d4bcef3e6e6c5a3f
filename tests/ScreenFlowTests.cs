/*
 * Checks how scenes hand over: boot screens advance after a fixed count of frames, and menu,
 * stage-select, option, confirm, game-over and clear-page buttons load their target one frame
 * after being pressed. Each test builds the script on a fresh object and reads
 * Application.loadedLevelName, which stays empty until something loads. Several buttons also reset
 * PlayerPrefs keys. The tests read those keys with a default of -1, so a stored 0 is told apart
 * from an absent key.
 */
using System;
using UnityEngine;
using Xunit;

public class ScreenFlowTests : World
{
    /// <summary>
    /// Each boot screen loads nothing for steps - 1 frames and its next scene on frame number
    /// steps. For example, Logo stays for 80 frames and loads Title on the 81st.
    /// </summary>
    [Theory]
    [InlineData(typeof(DataLoading), 21, "Start")]
    [InlineData(typeof(Logo), 81, "Title")]
    [InlineData(typeof(Title), 61, "Menu")]
    public void BootScreenLoadsTheNextAfterItsFixedSteps(Type screen, int steps, string next)
    {
        new GameObject("Boot", screen);
        Frames(steps - 1);
        Assert.Equal("", Application.loadedLevelName);
        Frames(1);
        Assert.Equal(next, Application.loadedLevelName);
    }
}

public class MenuAndButtonTests : World
{
    [Fact]
    public void MenuOpensAnalyticsAndPlayStartsANewRunOnTheBridge()
    {
        MenuEvent menu = Make<MenuEvent>("Menu");
        Frames(1);
        // Starting the analytics session is logged on the first frame.
        Assert.True(Logged("FlurryAgent.onStartSession YOUR_FLURRY_API_KEY"));

        // How-to-play and back swap which of the two panels is active.
        menu.HowToPlayBtn();
        Assert.True(menu.HowToPlayPanel.activeSelf);
        Assert.False(menu.MenuPanel.activeSelf);
        menu.BackBtn();
        Assert.False(menu.HowToPlayPanel.activeSelf);
        Assert.True(menu.MenuPanel.activeSelf);

        // PlayBtn stores 0 in both "Player Score" and "AudioState", loads 1to2Bridge on the next
        // frame and removes the Menu object.
        PlayerPrefs.SetInt("Player Score", 900);
        PlayerPrefs.SetInt("AudioState", 2);
        menu.PlayBtn();
        Frames(1);
        Assert.Equal("1to2Bridge", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("Player Score", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("AudioState", -1));
        Assert.Null(GameObject.Find("Menu"));
    }

    /// <summary>
    /// Each button only schedules its load: the level name is still empty right after the call and
    /// set one frame later.
    /// </summary>
    [Theory]
    [InlineData(typeof(MenuEvent), "OptionBtn", "Option")]
    [InlineData(typeof(StageEvent), "EleBtn", "0to1Bridge")]
    [InlineData(typeof(StageEvent), "DownBtn", "1to2Bridge")]
    [InlineData(typeof(StageEvent), "PilotBtn", "2to3Bridge")]
    [InlineData(typeof(StageEvent), "BackBtn", "Menu")]
    [InlineData(typeof(GoToScene), "GoScene", "Stage03")]
    [InlineData(typeof(ComEvent), "YesBtn", "Menu")]
    [InlineData(typeof(OptionEvent), "BackBtn", "Menu")]
    public void SceneButtonLoadsItsLevelAtTheEndOfTheFrame(Type script, string button, string level)
    {
        GameObject go = new GameObject("Buttons", script);
        // GoToScene takes its target from sceneName, so the test sets it to the expected level.
        if (go.GetComponent<GoToScene>()) go.GetComponent<GoToScene>().sceneName = level;
        go.SendMessage(button);
        Assert.Equal("", Application.loadedLevelName);
        Frames(1);
        Assert.Equal(level, Application.loadedLevelName);
    }

    /// <summary>
    /// Continue maps lastestPlay 1 to Stage02, 2 to Stage01 and 3 to Stage03, while 0 loads
    /// nothing. The score check uses a default of 0, so it also passes when the key is deleted
    /// rather than zeroed.
    /// </summary>
    [Theory]
    [InlineData(1, "Stage02")]
    [InlineData(2, "Stage01")]
    [InlineData(3, "Stage03")]
    [InlineData(0, "")]
    public void GameOverContinueGoesBackToTheLastStagePlayed(int lastestPlay, string level)
    {
        GameOver over = Make<GameOver>("GameOver");
        PlayerPrefs.SetInt("lastestPlay", lastestPlay);
        PlayerPrefs.SetInt("Player Score", 700);
        over.Continue();
        Frames(1);
        Assert.Equal(level, Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("Player Score"));
    }

    [Fact]
    public void GameOverNewGameClearsScoreAndAudioForTheMenu()
    {
        // NewGame loads Menu and zeroes both the score and the audio setting.
        PlayerPrefs.SetInt("Player Score", 700);
        PlayerPrefs.SetInt("AudioState", 1);
        Make<GameOver>("GameOver").NewGame();
        Frames(1);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("Player Score", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("AudioState", -1));
    }

    [Fact]
    public void ClearPageStartsAgainOrQuitsAndOpensSocialPages()
    {
        POWERTEMPCLEARPAGE page = Make<POWERTEMPCLEARPAGE>("ClearPage");
        Frames(1);
        // The clear page's button sprite is pushed after its first frame. QUIT only switches it
        // back to the plain sprite and leaves the saved score alone.
        Assert.Equal("button_pushed", page.sprite.spriteName);

        PlayerPrefs.SetInt("Player Score", 4000);
        page.QUIT();
        Assert.Equal("button", page.sprite.spriteName);
        Assert.Equal(4000, PlayerPrefs.GetInt("Player Score"));
        // NewGame from the clear page loads 1to2Bridge and stores a score of 0.
        page.NewGame();
        Frames(1);
        Assert.Equal("1to2Bridge", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("Player Score", -1));

        // The two social buttons open their pages through Application.OpenURL, which appears in
        // the log.
        page.FaceBook();
        page.Twitter();
        Assert.True(Logged("Application.OpenURL https://www.facebook.com/"));
        Assert.True(Logged("Application.OpenURL https://twitter.com/"));
    }
}
