/*
 * Checks that screen-fitting scripts scale UI to the resolution set with Screen.SetResolution,
 * then steps frames and reads back insets, heights, camera sizes and draw calls. Script fields are
 * set on inactive objects, so they are in place before the script first runs.
 */
using System;
using UnityEngine;
using Xunit;

public class FittingTests : World
{
    [Theory]
    [InlineData(typeof(StretchGuiTexture), false, false, 100, 100, 500, 125)]
    [InlineData(typeof(StretchGuiTexture02), false, false, 100, 100, 500, 125)]
    [InlineData(typeof(StretchGuiTexture), true, false, 100, 125, 500, 250)]
    [InlineData(typeof(StretchGuiTexture02), true, true, 100, 100, 500, 250)]
    public void GuiTextureInsetIsScaledToTheScreen(Type script, bool stretchWidth, bool ignoreYCenterAlign, float x, float y, float w, float h)
    {
        Screen.SetResolution(1000, 500, true);
        GameObject go = new GameObject("Stretched", typeof(GUITexture));
        go.GetComponent<GUITexture>().pixelInset = new Rect(0.1f, 0.2f, 0.5f, 0.25f);
        go.SetActive(false);
        Component stretch = go.AddComponent(script);
        // These fields are set by reflection while the object is inactive, so the first run uses
        // them; restretch then asks for one more fit.
        foreach (var (field, value) in new (string, object)[] { ("xScale", 1f), ("yScale", 1f), ("stretchWidth", stretchWidth), ("ignoreYCenterAlign", ignoreYCenterAlign) })
            script.GetField(field).SetValue(stretch, value);
        go.SetActive(true);
        Frames(1);
        script.GetField("restretch").SetValue(stretch, true);
        Frames(1);
        Rect inset = go.GetComponent<GUITexture>().pixelInset;
        // Inset fractions scale by screen size: 0.1×1000=100, 0.2×500=100, 0.5×1000=500 and
        // 0.25×500=125. With stretchWidth, the height follows the width instead: 0.25×1000=250.
        Assert.Equal(new[] { x, y, w, h }, new[] { inset.x, inset.y, inset.width, inset.height }, (a, b) => Math.Abs(a - b) < 0.01f);
    }

    [Theory]
    [InlineData(2048, 1536, 0.5f)]
    [InlineData(1280, 720, 1.0667f)]
    public void UiRootAndCameraFitTheScreen(int width, int height, float size)
    {
        Screen.SetResolution(width, height, true);
        NGUIRes res = Make<NGUIRes>("UI Root", r => r.gameObject.AddComponent<UIRoot>());
        Frames(1);
        UIRoot root = res.GetComponent<UIRoot>();
        // Manual and minimum height stay 640 and maximum height stays 720 at both resolutions;
        // only the camera's orthographic size changes.
        Assert.Equal(new[] { 640, 640, 720 }, new[] { root.manualHeight, root.minimumHeight, root.maximumHeight });
        Assert.Equal(size, res.cam.orthographicSize, 3);
    }

    [Fact]
    public void FollowUiKeepsTheWidgetOverTheWorldObject()
    {
        FollowUI follow = Make<FollowUI>("Follow", f => { f.uicam.orthographic = true; f.uicam.orthographicSize = 1; });
        follow.objpos.position = new Vector3(2, 0, 10);
        Frames(1);
        // The widget's x is 2 ÷ (10 × tan 30°), about 0.346, and its depth is flattened to 0.
        Assert.Equal(2 / (10 * (float)Math.Tan(Math.PI / 6)), follow.uipos.position.x, 3);
        Assert.Equal(0f, follow.uipos.position.z);
    }

    [Fact]
    public void LogoSubDrawsItsTextureRegionScaledByTheTransform()
    {
        LogoSub logo = Make<LogoSub>("Logo");
        Frames(1);
        Assert.False(Logged("Graphics.DrawTexture"));
        logo.texture(new Texture2D(100, 50) { name = "logo" });
        logo.uv(new Rect(10, 5, 50, 25));
        logo.width(200);
        logo.height(100);
        logo.transform.position = new Vector3(30, 40, 0);
        logo.transform.localScale = new Vector3(2, 1, 1);
        Frames(1);
        // The draw width is 200 × x scale 2 = 400 and the height is 100. The uv is the pixel rect
        // over the 100×50 texture: 10/100, 5/50, 50/100 and 25/50.
        Assert.True(Logged("Graphics.DrawTexture logo (x:30, y:40, width:400, height:100) uv (x:0.1, y:0.1, width:0.5, height:0.5)"));
        Assert.Equal(200, logo._screen.width);
    }

    [Fact]
    public void CameraInfoIsOneInstanceKeptAcrossLoadsAndReadsTheGameView()
    {
        UICameraInfo info = UICameraInfo.Instance;
        Assert.Same(info, UICameraInfo.Instance);
        Application.LoadLevel("Menu");
        Frames(1);
        // The instance survives the level load, and the game view size matches the default
        // 1280×720 screen.
        Assert.True(info);
        Assert.Same(info, UICameraInfo.Instance);
        Assert.Equal(new Vector2(1280, 720), UICameraInfo.GetMainGameViewSize());
    }
}
