/*
 * Drives the runner character through whole-run scenarios. Each test creates the stage HUD with
 * Controller() before spawning a CaineController through the Runner helper. It then feeds keys,
 * touches and SendMessage events while stepping simulated time. Assertions read back the runner's
 * life, score, shield and animation, the HUD widgets, the ScrollMap speed rate, PlayerPrefs and
 * the loaded level name. Timings rest on Seconds stepping 0.05 s frames, so Seconds(1.1f) runs 22
 * frames.
 */
using UnityEngine;
using Xunit;

public class RunnerTests : PlayWorld
{
    /// <summary>
    /// Builds the runner for stage 1 with a bullet prefab that carries ThisIsBullet. levelTwo and
    /// continueLevel choose the level-two starting life and whether life and score are carried over
    /// from PlayerPrefs.
    /// </summary>
    CaineController Runner(bool levelTwo = false, bool continueLevel = false)
    {
        return Player<CaineController>(c =>
        {
            c.StageNum = 1;
            c.isLevelTwo = levelTwo;
            c.continueLevel = continueLevel;
            c.bullet = Prefab("Bullet", typeof(ThisIsBullet));
        });
    }

    [Fact]
    public void RunnerMovesScoresLosesLifeShieldsAndFires()
    {
        UIStage hud = Controller();
        CaineController caine = Runner();
        // Starting the runner records 1 as "lastestPlay" and caps the frame rate at 20.
        Assert.Equal(1, PlayerPrefs.GetInt("lastestPlay"));
        Assert.Equal(20, Application.targetFrameRate);
        // Holding right for 1.1 s leaves the runner at x = 4, the right-hand limit that mirrors
        // the -4 reached in RunnerStaysInsideItsWidthAndHeight.
        Input.SetKey(KeyCode.RightArrow, true);
        Seconds(1.1f);
        Assert.Equal(4f, caine.transform.position.x);
        Assert.True(Playing(caine, "Move;Right"));
        // One second drains 10 life (600 to 590) and adds roughly 110 score. The saved "Player
        // Score" may trail the live score by up to 5, hence the range.
        Assert.Equal(590, caine.curLife_);
        Assert.Equal(590f / 600, hud.energyBarNew.value);
        Assert.InRange(caine.score_, 105, 115);
        // The HUD shows the score zero-padded to ten digits, e.g. 110 as 0000000110.
        Assert.Equal(caine.score_.ToString("0000000000"), hud.scorelbl.text);
        Assert.InRange(PlayerPrefs.GetInt("Player Score"), caine.score_ - 5, caine.score_);

        Input.SetKey(KeyCode.RightArrow, false);
        // Z and Space in the same frame raise the shield, leaving curShield at 4, and fire a shot.
        Input.SetKey(KeyCode.Z, true);
        Input.SetKey(KeyCode.Space, true);
        Frames(1, 0.05f);
        Input.SetKey(KeyCode.Z, false);
        Input.SetKey(KeyCode.Space, false);
        Assert.Equal(4, caine.curShield);
        Assert.True(caine.shieldEff.activeSelf);
        // Within three more frames the bullet sits at the runner's attack point and a clip has
        // played through AudioSource.PlayClipAtPoint.
        Frames(3, 0.05f);
        GameObject shot = GameObject.Find("Bullet(Clone)");
        Assert.Equal(caine.atkObj.transform.position, shot.transform.position);
        Assert.True(Logged("AudioSource.PlayClipAtPoint"));

        // While the shield is up, a truck crash leaves life at 590. Two seconds later the shield
        // is down and the shot has been destroyed, which a destroyed engine object reports as
        // false.
        caine.gameObject.SendMessage("CrashToObstacle", Obj("Truck"));
        Assert.Equal(590, caine.curLife_);
        Seconds(2);
        Assert.False(caine.shieldEff.activeSelf);
        Assert.False(shot);
    }

    [Fact]
    public void RunnerStaysInsideItsWidthAndHeight()
    {
        Controller();
        CaineController caine = Runner();
        // Holding left and up for 2 s pins the runner at x = -4, y = 3. Holding down then brings y
        // back to 0, so the height range is 0 to 3.
        Input.SetKey(KeyCode.LeftArrow, true);
        Input.SetKey(KeyCode.UpArrow, true);
        Seconds(2);
        Assert.Equal(new Vector3(-4, 3, 0), caine.transform.position);
        Assert.True(Playing(caine, "Jump") || Playing(caine, "Move;Left"));
        Input.SetKey(KeyCode.UpArrow, false);
        Input.SetKey(KeyCode.DownArrow, true);
        Seconds(1);
        Assert.Equal(0f, caine.transform.position.y);
        Input.SetKey(KeyCode.LeftArrow, false);
        // With the keys released, a touch at (99, 50) is expected to steer the runner right.
        Touch(99, 50);
        Seconds(0.5f);
        Assert.True(Playing(caine, "Move;Right"));
    }

    [Fact]
    public void CrashCostsLifeShakesTheCameraAndSlowsTheMap()
    {
        UIStage hud = Controller();
        CaineController caine = Runner();
        Frames(1, 0.05f);
        // An unshielded crash costs 30 life (600 to 570), cuts the map rate to 0.32 (checked to
        // three decimals) and shakes MainCam with an iTween.
        caine.gameObject.SendMessage("CrashToObstacle", Obj("Truck"));
        Assert.Equal(570, caine.curLife_);
        Assert.Equal(570f / 600, hud.energyBarNew.value);
        Assert.Equal(0.32f, hud.GetComponent<ScrollMap>().spdRate, 3);
        Assert.NotNull(GameObject.Find("MainCam").GetComponent<iTween>());
        Frames(1, 0.05f);
        Assert.True(Playing(caine, "Damage;Straight"));
        // Two seconds after the crash the rate is back to 1 and the camera is at the origin again.
        Seconds(2);
        Assert.Equal(1f, hud.GetComponent<ScrollMap>().spdRate);
        Assert.Equal(Vector3.zero, GameObject.Find("MainCam").transform.position);
    }

    [Fact]
    public void FenceEndsTheRunInGameOver()
    {
        UIStage hud = Controller();
        CaineController caine = Runner();
        Frames(1, 0.05f);
        // The fence stops the map at once and halves Time.timeScale. The die animation shows after
        // 0.5 s, and GameOver loads only after another 0.5 s.
        caine.gameObject.SendMessage("CrashToFense");
        Assert.Equal(0f, hud.GetComponent<ScrollMap>().spdRate);
        Assert.Equal(0.5f, Time.timeScale);
        Seconds(0.5f);
        Assert.True(Playing(caine, "Die"));
        Assert.Equal("", Application.loadedLevelName);
        Seconds(0.5f);
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(0, "AudioSource.PlayClipAtPoint")]
    [InlineData(2, "Handheld.Vibrate")]
    public void LowLifeWarnsThenNoLifeEndsTheRun(int audioState, string warning)
    {
        // AudioState picks how low life is signalled: 0 expects a clip through
        // AudioSource.PlayClipAtPoint, 2 expects Handheld.Vibrate.
        PlayerPrefs.SetInt("AudioState", audioState);
        UIStage hud = Controller();
        CaineController caine = Runner();
        // From 105, one drain of 10 takes life to 95. By then the warning sign fades through
        // TweenAlpha and the bar sprite is translucent red (1, 0, 0, 0.7).
        caine.curLife_ = 105;
        Seconds(1.1f);
        Assert.Equal(95, caine.curLife_);
        Assert.True(Logged(warning));
        Assert.NotNull(hud.warningSign.GetComponent<TweenAlpha>());
        Assert.Equal(new Color(1, 0, 0, 0.7f), hud.sBarSprNew.color);
        // Zero life loads GameOver within a second.
        caine.curLife_ = 0;
        Seconds(1);
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(false, 800, 0)]
    [InlineData(true, 350, 2500)]
    public void LevelTwoStartsWithMoreLifeOrCarriesLifeAndScoreOver(bool continueLevel, int life, int score)
    {
        // A fresh level two starts at 800 life, while a continued one takes the stored 350. In
        // both rows the score equals the stored value. The bar divides by 800, e.g. 350 / 800 =
        // 0.4375.
        PlayerPrefs.SetInt("Init Life", 350);
        PlayerPrefs.SetInt("Player Score", score);
        UIStage hud = Controller(true);
        CaineController caine = Runner(true, continueLevel);
        Assert.Equal(life, caine.curLife_);
        Assert.Equal(score, caine.score_);
        Assert.Equal(life / 800f, hud.energyBarNew.value);
        // The runner's current life is written back to "Init Life" on the next frame, 222 here,
        // which is the value a continued level two starts from.
        caine.curLife_ = 222;
        Frames(1);
        Assert.Equal(222, PlayerPrefs.GetInt("Init Life"));
    }

    [Fact]
    public void PickUpsScoreAndRefillWithinTheirCaps()
    {
        UIStage hud = Controller();
        CaineController caine = Runner();
        Frames(1);
        int score = caine.score_;
        GameObject item = Obj("Star");
        // A star adds 500 and deactivates the item object.
        caine.gameObject.SendMessage("GetPoint", item);
        Assert.False(item.activeSelf);
        Assert.Equal(score += 500, caine.score_);
        // RestoreShield takes a fresh runner's curShield to 5 and a curShield of 2 to 3, then
        // shows getEff.
        caine.gameObject.SendMessage("RestoreShield", Obj("Shield"));
        Assert.Equal(5, caine.curShield);
        caine.curShield = 2;
        caine.gameObject.SendMessage("RestoreShield", Obj("Shield"));
        Assert.Equal(3, caine.curShield);
        Assert.True(caine.getEff.activeSelf);
        // A health pickup adds 100 up to 600: 550 becomes 600, 300 becomes 400, and the bar reads
        // 400 / 600.
        caine.curLife_ = 550;
        caine.gameObject.SendMessage("RecureHealth", Obj("Health"));
        Assert.Equal(600, caine.curLife_);
        caine.curLife_ = 300;
        caine.gameObject.SendMessage("RecureHealth", Obj("Health"));
        Assert.Equal(400, caine.curLife_);
        Assert.Equal(400f / 600, hud.energyBarNew.value);
        // Shooting a ship adds 2100 (4 × 500 + 100) to the score taken after the star, since no
        // frame runs in between.
        caine.gameObject.SendMessage("KillShip", Obj("Ship"));
        Assert.Equal(score + 4 * 500 + 100, caine.score_);
        Assert.Equal(caine.score_.ToString("0000000000"), hud.scorelbl.text);
    }

    [Fact]
    public void CurveOpensOneSideTurnsTheTileOnceThePlayerGivesTheDirection()
    {
        UIStage hud = Controller();
        ScrollMap map = hud.GetComponent<ScrollMap>();
        CaineController caine = Runner();
        // Both paths use the same two points, the first at the origin and the second at z = 20, so
        // the turn carries the runner along 20 units.
        caine.leftPath = caine.rightPath = new[] { Obj("Point1").transform, Obj("Point2").transform };
        caine.rightPath[1].position = new Vector3(0, 0, 20);
        Transform body = caine.transform.FindChild("Body");
        Frames(1, 0.05f);
        // SetCurve opens exactly one of the current tile's two fences. dir is 1 when fence[0] is
        // active and 0 otherwise, and 0 stands for a left turn throughout.
        hud.gameObject.SendMessage("SetCurve");
        SetMapTileDetail tile = map.GetCurTile().GetComponent<SetMapTileDetail>();
        int dir = tile.fence[0].activeSelf ? 1 : 0;
        Assert.NotEqual(tile.fence[0].activeSelf, tile.fence[1].activeSelf);
        // Before any direction is given, CurveTile leaves the tile unturned at 0 degrees even
        // after 2.5 s.
        hud.gameObject.SendMessage("CurveTile", body.gameObject);
        Seconds(2.5f);
        Assert.Equal(0f, map.GetCurTile().eulerAngles.y);

        // OrderForCurve flashes the sign on the turn side. One frame of the matching arrow key
        // marks the curve input as done, so the next CurveTile starts the turn.
        hud.gameObject.SendMessage("OrderForCurve", body.gameObject);
        Assert.NotNull((dir == 0 ? hud.leftSign : hud.rightSign).GetComponent<TweenAlpha>());
        Input.SetKey(dir == 0 ? KeyCode.LeftArrow : KeyCode.RightArrow, true);
        Frames(1, 0.05f);
        Input.SetKey(dir == 0 ? KeyCode.LeftArrow : KeyCode.RightArrow, false);
        Assert.True(caine.isCurvingInputDone());
        hud.gameObject.SendMessage("CurveTile", body.gameObject);
        Seconds(1);
        Assert.True(Playing(caine, dir == 0 ? "Turn;Left" : "Turn;Right"));
        // Mid-turn the runner is part way along the path, z 5 to 15, and rotObj is tilted off
        // zero.
        Assert.InRange(caine.transform.position.z, 5f, 15f);
        Assert.InRange(caine.rotObj.localEulerAngles.z, 1f, 359f);
        Seconds(1.2f);
        // The finished turn leaves the tile at 90 degrees for left or 270 for right. Normal
        // movement then resumes with rotObj level.
        Assert.Equal(dir == 0 ? 90f : 270f, map.GetCurTile().eulerAngles.y, 1);
        Input.SetKey(KeyCode.RightArrow, true);
        Seconds(0.5f);
        Assert.True(Playing(caine, "Move;Right"));
        Assert.Equal(0f, caine.rotObj.localEulerAngles.z);
    }
}
