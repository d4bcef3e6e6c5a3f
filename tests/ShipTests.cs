/*
 * Exercises the flying-stage players. ShipController gets its muzzle particle system, bullet and
 * three explosion prefabs from the Ship helper. The tests drive it with keys and crash messages
 * while checking position, tilt, score, shield, life and the loaded level. The last theory runs
 * the older stage players through reflection, because their type is only known at run time, and
 * reaches their members through dynamic.
 */
using System;
using UnityEngine;
using Xunit;

public class ShipTests : PlayWorld
{
    ShipController Ship()
    {
        return Player<ShipController>(s =>
        {
            // Setup fills joystikcYSens, the muzzle effect, the bullet and the explosions seen
            // when the ship hits the fence.
            s.joystikcYSens = 0.3f;
            s.gunEff = Obj("Muzzle").AddComponent<ParticleSystem>();
            s.bullet = Prefab("Bullet", typeof(ThisIsBullet));
            s.explosion1 = Prefab("Explosion1");
            s.explosion2 = Prefab("Explosion2");
            s.explosion3 = Prefab("Explosion3");
        });
    }

    [Fact]
    public void ShipMovesTiltsFiresAfterTheMuzzleAndShields()
    {
        UIStage hud = Controller();
        // With 300 saved beforehand, the test expects a score of 505 to 520 after about 2.15 s of
        // flying, and "lastestPlay" set to 3.
        PlayerPrefs.SetInt("Player Score", 300);
        ShipController ship = Ship();
        Assert.Equal(3, PlayerPrefs.GetInt("lastestPlay"));
        // Three 0.05 s frames of left move the ship 1.8 (0.6 a frame) and bank it between 1 and 45
        // degrees. Two seconds more stop it at x = -16.
        Input.SetKey(KeyCode.LeftArrow, true);
        Frames(3, 0.05f);
        Assert.Equal(-1.8f, ship.transform.position.x, 3);
        Assert.InRange(ship.transform.localEulerAngles.z, 1f, 45f);
        Seconds(2);
        Assert.Equal(-16f, ship.transform.position.x);
        Assert.InRange(PlayerPrefs.GetInt("Player Score"), ship.score_ - 5, ship.score_);
        Assert.InRange(ship.score_, 505, 520);

        Input.SetKey(KeyCode.LeftArrow, false);
        Input.SetKey(KeyCode.Space, true);
        Input.SetKey(KeyCode.Z, true);
        // Firing starts the muzzle effect first. The bullet is still absent right after and exists
        // once the effect has stopped a second later.
        Frames(1, 0.05f);
        Input.SetKey(KeyCode.Space, false);
        Input.SetKey(KeyCode.Z, false);
        Assert.True(ship.gunEff.isPlaying);
        Assert.True(ship.shieldEff.activeSelf);
        Assert.Equal(4, ship.curShield);
        // A crash with the shield up costs 20 (600 to 580). After the shield drops, the next crash
        // costs 30 and the bar shows life over 600.
        ship.gameObject.SendMessage("CrashToObstacle", Obj("Ship"));
        Assert.Equal(600 - 20, ship.curLife_);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Seconds(1);
        Assert.False(ship.gunEff.isPlaying);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        Assert.False(ship.shieldEff.activeSelf);
        int life = ship.curLife_;
        ship.gameObject.SendMessage("CrashToObstacle", Obj("Ship"));
        Assert.Equal(life - 30, ship.curLife_);
        Assert.Equal((life - 30) / 600f, hud.energyBarNew.value);
    }

    [Fact]
    public void ShipHittingTheFenceExplodesThreeTimesAndEndsTheRun()
    {
        UIStage hud = Controller();
        ShipController ship = Ship();
        Frames(1, 0.05f);
        // The fence zeroes life and map speed at once, spawns Explosion1 on the next frame and
        // loads GameOver within 0.55 s.
        ship.gameObject.SendMessage("CrashToFense");
        Assert.Equal(0, ship.curLife_);
        Assert.Equal(0f, hud.GetComponent<ScrollMap>().spdRate);
        Frames(1, 0.05f);
        Assert.NotNull(GameObject.Find("Explosion1(Clone)"));
        Seconds(0.55f);
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Fact]
    public void ShipWithNoLifeLeftLoadsGameOver()
    {
        Controller();
        ShipController ship = Ship();
        // From 5, one drain of 10 leaves -5, so life is not clamped at 0.
        ship.curLife_ = 5;
        Seconds(1.1f);
        Assert.Equal(-5, ship.curLife_);
        Frames(3);
        // The MonoBehaviour's private routines list, read by reflection, holds exactly one entry
        // after three more frames at negative life.
        Assert.Single((System.Collections.IList)typeof(MonoBehaviour).GetField("routines", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ship));
        Seconds(0.6f);
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(typeof(PlayerInStage01_bck))]
    [InlineData(typeof(PlayerInStage02))]
    public void OlderStagePlayerMovesShieldsCrashesTurnsAttacksAndDies(Type type)
    {
        UIStage hud = Controller();
        // The touch is placed before the player exists and carries it to x = 4 within 2 s.
        Touch(99, 50);
        // Player<T> is a static non-public method of PlayWorld, so it is made generic for the
        // runtime type and invoked with a null setup.
        dynamic player = typeof(PlayWorld).GetMethod("Player", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
            .MakeGenericMethod(type).Invoke(null, new object[] { null });
        player.bullet = Prefab("Bullet");
        Seconds(2);
        Assert.Equal(4f, player.transform.position.x);

        // ShieldOn shows the shield and sets shieldBar to 4/600. A shielded crash keeps the energy
        // bar full, and the next crash after the shield drops leaves it at 4/600.
        player.ShieldOn();
        Assert.True(player.shieldEff.activeSelf);
        Assert.Equal(4f / 600, hud.shieldBar.value);
        player.gameObject.SendMessage("CrashToObstacle", Obj("Car"));
        Assert.Equal(1f, hud.energyBar.value);
        Seconds(1.1f);
        Assert.False(player.shieldEff.activeSelf);
        player.gameObject.SendMessage("CrashToObstacle", Obj("Car"));
        Assert.Equal(4f / 600, hud.energyBar.value);

        // Touches are cleared so the left key alone completes the curve input. SetTurnLeft then
        // raises the player to y = 0.1 within one frame.
        Input.touches.Clear();
        player.SetReadyToCurve(0);
        Input.SetKey(KeyCode.LeftArrow, true);
        Frames(1, 0.05f);
        Assert.True(player.isCurvingInputDone());
        player.SetTurnLeft(true);
        Frames(1, 0.05f);
        Assert.Equal(0.1f, player.transform.position.y, 3);
        player.EndCurvePlayer();

        player.AttackShip();
        Seconds(0.2f);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        // Four crashes end the run, with GameOver loading between 2.9 and 3.1 s later.
        for (int i = 0; i < 4; i++) player.gameObject.SendMessage("CrashToObstacle", Obj("Car"));
        Seconds(2.9f);
        Assert.Equal("", Application.loadedLevelName);
        Seconds(0.2f);
        Assert.Equal("GameOver", Application.loadedLevelName);
    }
}
