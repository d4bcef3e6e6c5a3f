/*
 * Tests DradetraSpriteMaker, which walks a texture sheet by changing the material's texture
 * offset. It also tests CharacterButtonController, which uses mouse presses on two buttons to step
 * and move a character sheet. The Sheet helper builds a four-frame, two-animation sheet, so each
 * frame is 0.25 wide and each animation row 0.5 tall. All steps use 0.1 s frames.
 */
using UnityEngine;
using Xunit;

public class SpriteTests : World
{
    /// <summary>
    /// aniType chooses the playback: 1 stops on the last frame, 2 loops and 3 runs back and forth.
    /// </summary>
    static DradetraSpriteMaker Sheet(string name, int type = 1)
    {
        return Make<DradetraSpriteMaker>(name, s =>
        {
            s.gameObject.AddComponent<Renderer>();
            s.gameObject.AddComponent<BoxCollider>();
            s.numOfTotalFrames = 4;
            s.numOfTotalAnimation = 2;
            s.aniType = type;
        });
    }

    static Vector2 Offset(Component sheet) { return sheet.renderer.material.mainTextureOffset; }

    [Theory]
    [InlineData(1, new[] { 1, 2, 3, 3, 3 })]
    [InlineData(2, new[] { 1, 2, 3, 0, 1 })]
    [InlineData(3, new[] { 1, 2, 3, 2, 1, 0, 1 })]
    public void SheetStepsItsFramesOnceLoopedOrPingPonged(int type, int[] frames)
    {
        DradetraSpriteMaker sheet = Sheet("Sheet", type);
        Frames(1, 0.1f);
        Assert.Equal(new Vector2(0.25f, 0.5f), sheet.renderer.material.mainTextureScale);
        // The first animation is the upper row, at offset y 0.5. Each step adds 0.25 to x, so
        // frame 3 shows at 0.75.
        Assert.Equal(new Vector2(0, 0.5f), Offset(sheet));
        foreach (int frame in frames)
        {
            Frames(1, 0.1f);
            Assert.Equal(0.25f * frame, Offset(sheet).x);
        }
    }

    [Fact]
    public void SheetRewindsHoldsAFixedFrameAndPicksTheRowOfItsAnimation()
    {
        DradetraSpriteMaker sheet = Sheet("Sheet");
        Frames(4, 0.1f);
        Assert.Equal(0.75f, Offset(sheet).x);
        // Rewind steps backward from 0.75 to 0.25 in two frames, then, after reaching 0, clears
        // itself and steps forward to 0.5.
        sheet.aniRewind = true;
        Frames(2, 0.1f);
        Assert.Equal(0.25f, Offset(sheet).x);
        Frames(3, 0.1f);
        Assert.False(sheet.aniRewind);
        Assert.Equal(0.5f, Offset(sheet).x);

        // Animation 2 uses the lower row, at offset y 0, and restarts at frame 0.
        sheet.currentAni = 2;
        Frames(1, 0.1f);
        Assert.Equal(new Vector2(0, 0), Offset(sheet));
        Frames(1, 0.1f);
        Assert.Equal(0.25f, Offset(sheet).x);

        // A non-zero aniFrame holds that 1-based frame, so 4 shows at 0.75, and 0 returns to free
        // stepping. aniSpeed 0.2 slows it so the next two frames end at 0 and the third at 0.25.
        sheet.aniFrame = 4;
        Frames(3, 0.1f);
        Assert.Equal(0.75f, Offset(sheet).x);
        sheet.aniFrame = 0;
        Frames(2, 0.1f);
        Assert.Equal(0.25f, Offset(sheet).x);
        sheet.aniSpeed = 0.2f;
        Frames(2, 0.1f);
        Assert.Equal(0f, Offset(sheet).x);
        Frames(1, 0.1f);
        Assert.Equal(0.25f, Offset(sheet).x);
    }

    [Fact]
    public void HeldButtonsGrowAndMoveTheCharacterWithItsFrame()
    {
        Camera cam = Obj("Main Camera").AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        DradetraSpriteMaker walker = Sheet("Character1"), looper = Sheet("Character2");
        CharacterButtonController buttons = Make<CharacterButtonController>("Buttons", b =>
        {
            b.LeftButton = Obj("Left").transform;
            b.RightButton = Obj("Right").transform;
            b.LeftButton.gameObject.AddComponent<BoxCollider>();
            b.RightButton.gameObject.AddComponent<BoxCollider>();
            b.LeftButton.position = new Vector3(-3, 0, 0);
            b.RightButton.position = new Vector3(3, 0, 0);
            b.SpriteCharacter1 = walker.gameObject;
            b.SpriteCharacter2 = looper.gameObject;
            walker.transform.position = new Vector3(0, 5, 0);
            looper.transform.position = new Vector3(0, -5, 0);
        });
        // After one frame the walker is under manual control (aniSpeed 0, aniFrame 1) and the
        // second character loops (aniType 2).
        Frames(1, 0.1f);
        Assert.Equal(0f, walker.aniSpeed);
        Assert.Equal(2, looper.aniType);
        Assert.Equal(1, walker.aniFrame);

        // The camera projects the left button so the mouse can sit on it. Hovering alone leaves
        // its scale at 1.
        Vector3 left = cam.WorldToViewportPoint(buttons.LeftButton.position);
        Input.mousePosition = new Vector3(left.x * Screen.width, left.y * Screen.height, 0);
        Frames(1, 0.1f);
        Assert.Equal(Vector3.one, buttons.LeftButton.localScale);
        // Holding the mouse for three frames grows the button to (1.3, 1, 1.3), steps the walker
        // to frame 3 (offset 0.5) and moves it to x = 0.3.
        Input.mouseButtons[0] = true;
        Frames(3, 0.1f);
        Assert.Equal(new Vector3(1.3f, 1, 1.3f), buttons.LeftButton.localScale);
        Assert.Equal(3, walker.aniFrame);
        Assert.Equal(0.5f, Offset(walker).x);
        Assert.Equal(0.3f, walker.transform.position.x, 3);

        // The mouse mirrored across the screen lands on the right button, which grows while the
        // left shrinks back. The walker reaches frame 4 and x = 0.1.
        Input.mousePosition = new Vector3(Screen.width - left.x * Screen.width, left.y * Screen.height, 0);
        Frames(2, 0.1f);
        Assert.Equal(Vector3.one, buttons.LeftButton.localScale);
        Assert.Equal(new Vector3(1.3f, 1, 1.3f), buttons.RightButton.localScale);
        Assert.Equal(4, walker.aniFrame);
        Assert.Equal(0.1f, walker.transform.position.x, 3);

        // Moving the mouse off both buttons resets the walker to frame 1, offset 0.
        Input.mousePosition = Vector3.zero;
        Frames(2, 0.1f);
        Assert.Equal(1, walker.aniFrame);
        Assert.Equal(0f, Offset(walker).x);
    }
}
