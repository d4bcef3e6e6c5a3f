/*
 * Checks the options screen, the language list and localized backgrounds, with preferences used
 * both to set state and to read it back. OptionEvent's tabs, audio buttons and labels are read
 * after each call. LanguageList builds ItemClick items under one grid, and the test clicks them
 * through SendMessage. The background scripts take LocalizationPos on start and again when
 * restretch is set.
 */
using UnityEngine;
using Xunit;

public class OptionsTests : World
{
    /// <summary>
    /// Label colours for a selected and an unselected tab or option.
    /// </summary>
    static readonly Color Lit = new Color(1, 1, 1), Unlit = new Color(0.85f, 0.85f, 0.39f);

    [Fact]
    public void OptionsShowAudioTabAndSwitchTabsAndSaveTheAudioChoice()
    {
        PlayerPrefs.SetInt("AudioState", 2);
        // isOption marks the options screen; the music changes with an audio choice only when it
        // is set.
        OptionEvent options = Make<OptionEvent>("Option", o => o.isOption = true);
        Frames(1);
        // On open the first tab, audio, is selected: its button uses the plain sprite and the
        // other two the pushed one.
        Assert.Equal(new[] { "button", "button_pushed", "button_pushed" }, new[] { options.BtnImg[0].spriteName, options.BtnImg[1].spriteName, options.BtnImg[2].spriteName });
        Assert.Equal(new[] { true, false, false }, new[] { options.Page[0].activeSelf, options.Page[1].activeSelf, options.Page[2].activeSelf });
        Assert.StartsWith("Log into your social media account", options.SocialLabel.text);
        // AudioState 2 lights the third audio image.
        Assert.Equal("Game_option_on", options.AudioImg[2].spriteName);
        Assert.Equal("Game_option_off", options.AudioImg[0].spriteName);
        Assert.True(options.FaceBtn.activeSelf && options.TwitterBtn.activeSelf && !options.WeBtn.activeSelf);

        options.LanguageBtn();
        Assert.Equal("button", options.BtnImg[2].spriteName);
        Assert.Equal(Lit, options.BtnLabel[2].color);
        Assert.Equal(Unlit, options.BtnLabel[0].color);
        Assert.True(options.Page[2].activeSelf && !options.Page[0].activeSelf);
        options.SocialBtn();
        Assert.True(options.Page[1].activeSelf && !options.Page[2].activeSelf);

        // Audio1, Audio2 and Audio3 store AudioState 0, 1 and 2; 0 plays music and the other two
        // mute it.
        options.Audio2();
        Assert.True(options.bgm.mute);
        Assert.Equal(1, PlayerPrefs.GetInt("AudioState"));
        options.Audio1();
        Assert.False(options.bgm.mute);
        Assert.Equal(0, PlayerPrefs.GetInt("AudioState"));
        options.Audio3();
        Assert.True(options.bgm.mute);
        Assert.Equal(2, PlayerPrefs.GetInt("AudioState"));
        Assert.Equal(Lit, options.AudioLabel[2].color);

        options.AudioBtn();
        Assert.True(options.Page[0].activeSelf);
        Assert.Equal("Game_option_on", options.AudioImg[2].spriteName);

        // TermsBtn opens the privacy page through Application.OpenURL.
        options.TermsBtn();
        Assert.True(Logged("Application.OpenURL http://cloud.example/game/privacypolicy/"));
    }

    [Fact]
    public void AudioChoiceOffTheOptionsScreenIsSavedButLeavesTheMusic()
    {
        // Without isOption the choice is stored but bgm stays unmuted.
        OptionEvent options = Make<OptionEvent>("PauseOption");
        Frames(1);
        options.Audio2();
        Assert.False(options.bgm.mute);
        Assert.Equal(1, PlayerPrefs.GetInt("AudioState"));
    }

    ItemClick[] LanguageList(int count)
    {
        Transform grid = Obj("Grid").transform;
        ItemClick[] items = new ItemClick[count];
        for (int i = 0; i < count; i++)
        {
            Transform label = Obj("Label").transform;
            // Each item gets a child label as its uiLabel before start, all under one grid.
            items[i] = Make<ItemClick>("Item" + i, item => { item.uiLabel = label.gameObject.AddComponent<UILabel>(); label.parent = item.transform; }, grid);
        }
        return items;
    }

    [Fact]
    public void LanguageListAppliesTheSavedLanguageAndAClickSavesAnother()
    {
        Assert.Equal(17, Localization.knownLanguages.Length);
        Assert.Equal("ko", Localization.knownLanguages[0]);
        Assert.Equal("en", Localization.knownLanguages[16]);

        ItemClick[] items = LanguageList(4);
        // With no saved position the list uses position 3: the third item, index 2, is highlighted
        // and the language becomes "ko".
        Frames(1);
        Assert.Equal("ko", Localization.language);
        Assert.Equal(new Color(1, 1, 1), items[2].uiLabel.color);
        Assert.Equal(new Color(0.8f, 0.8f, 0.8f), items[0].uiLabel.color);

        // Clicking the second item selects "de", stores Localization 3 and position 2, and moves
        // the highlight to it.
        items[1].gameObject.SendMessage("OnClick");
        Assert.Equal("de", Localization.language);
        Assert.Equal(3, PlayerPrefs.GetInt("Localization"));
        Assert.Equal(2, PlayerPrefs.GetInt("LocalizationPos"));
        Assert.Equal(new Color(1, 1, 1), items[1].uiLabel.color);
        Assert.Equal(new Color(0.8f, 0.8f, 0.8f), items[2].uiLabel.color);
    }

    [Fact]
    public void LanguageListStartsOnASavedPosition()
    {
        // Position 1 highlights the first item and selects "en".
        PlayerPrefs.SetInt("LocalizationPos", 1);
        ItemClick[] items = LanguageList(2);
        Frames(1);
        Assert.Equal("en", Localization.language);
        Assert.Equal(new Color(1, 1, 1), items[0].uiLabel.color);
    }

    [Theory]
    [InlineData(0, "LS01", "L01")]
    [InlineData(1, "LS17", "L17")]
    [InlineData(6, "LS02", "L02")]
    public void BackgroundsFollowTheSavedLanguage(int position, string sprite, string texture)
    {
        // Position 0 leaves the preference unset; both scripts then use set 01 and store 3, while
        // positions 1 and 6 give sets 17 and 02.
        if (position > 0) PlayerPrefs.SetInt("LocalizationPos", position);
        MySpriteRenderer spriteBg = Make<MySpriteRenderer>("SpriteBG", s => s.gameObject.AddComponent<SpriteRenderer>());
        MyStretchGuiTexture textureBg = Make<MyStretchGuiTexture>("TextureBG", t =>
        {
            t.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 1, 1);
            t.xScale = t.yScale = 1;
        });
        Frames(1);
        Assert.Equal(sprite, spriteBg.spr.sprite.name);
        Assert.Equal(texture, textureBg.GetComponent<GUITexture>().texture.name);
        // The 1 by 1 inset is stretched to 1280 by 720 at scale 1.
        Assert.Equal(new Rect(0, 0, 1280, 720), textureBg.GetComponent<GUITexture>().pixelInset);
        Assert.Equal(position == 0 ? 3 : position, PlayerPrefs.GetInt("LocalizationPos"));
    }

    [Fact]
    public void RestretchReloadsTheBackgroundForANewLanguage()
    {
        MySpriteRenderer spriteBg = Make<MySpriteRenderer>("SpriteBG", s => s.gameObject.AddComponent<SpriteRenderer>());
        MyStretchGuiTexture textureBg = Make<MyStretchGuiTexture>("TextureBG", t => { t.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 1, 1); t.xScale = t.yScale = 1; });
        Frames(1);
        // A position changed after start takes effect only once restretch is set.
        PlayerPrefs.SetInt("LocalizationPos", 1);
        spriteBg.restretch = textureBg.restretch = true;
        Frames(1);
        Assert.Equal("LS17", spriteBg.spr.sprite.name);
        Assert.Equal("L17", textureBg.GetComponent<GUITexture>().texture.name);
        Assert.Equal(new Rect(0, 0, 1280, 720), textureBg.GetComponent<GUITexture>().pixelInset);
    }
}
