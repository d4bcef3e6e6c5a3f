/*
 * Moves trigger boxes into and out of overlap and checks which message each obstacle, bullet or
 * trigger sends, and to whom. Receiver logs the messages it gets, in order. Hit makes a trigger
 * box, and Listener wires a body to a separate Player object through TriggerEventListner, so a
 * message in the log proves it went through the listener. Later tests run the game's own
 * controllers and assert on score, life, position, rotation and parenting.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// ReturnTile also logs the sender's name, so a test can tell which object came back.
/// </summary>
public class Receiver : MonoBehaviour
{
    public readonly List<string> got = new List<string>();
    void CrashToObstacle(GameObject o) { got.Add("CrashToObstacle"); }
    void GetPoint(GameObject o) { got.Add("GetPoint"); }
    void RestoreShield(GameObject o) { got.Add("RestoreShield"); }
    void CrashToFense(GameObject o) { got.Add("CrashToFense"); }
    void GrazeObstacle(GameObject o) { got.Add("GrazeObstacle"); }
    void RecureHealth(GameObject o) { got.Add("RecureHealth"); }
    void CrashToObstacleCar(GameObject o) { got.Add("CrashToObstacleCar"); }
    void KillShip(GameObject o) { got.Add("KillShip"); }
    void ReturnTile(GameObject o) { got.Add("ReturnTile " + o.name); }
}

public class CollisionTests : PlayWorld
{
    static GameObject Hit(string name, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static Receiver Listener(GameObject body)
    {
        Receiver receiver = Obj("Player").AddComponent<Receiver>();
        body.AddComponent<TriggerEventListner>().actor = receiver.gameObject;
        return receiver;
    }

    /// <summary>
    /// Some types share a message: fense, crane and bd give CrashToFense, ship gives
    /// CrashToObstacle, and both car types give CrashToObstacleCar.
    /// </summary>
    [Theory]
    [InlineData(ObstacleController.obstacletype.crash, "CrashToObstacle")]
    [InlineData(ObstacleController.obstacletype.point, "GetPoint")]
    [InlineData(ObstacleController.obstacletype.shield, "RestoreShield")]
    [InlineData(ObstacleController.obstacletype.fense, "CrashToFense")]
    [InlineData(ObstacleController.obstacletype.crane, "CrashToFense")]
    [InlineData(ObstacleController.obstacletype.bd, "CrashToFense")]
    [InlineData(ObstacleController.obstacletype.ship, "CrashToObstacle")]
    [InlineData(ObstacleController.obstacletype.graze, "GrazeObstacle")]
    [InlineData(ObstacleController.obstacletype.health, "RecureHealth")]
    [InlineData(ObstacleController.obstacletype.bcar, "CrashToObstacleCar")]
    [InlineData(ObstacleController.obstacletype.mcar, "CrashToObstacleCar")]
    public void ObstacleSendsItsMessageThroughTheListenerToThePlayer(ObstacleController.obstacletype type, string message)
    {
        Receiver player = Listener(Hit("Body"));
        GameObject obstacle = Hit("Obstacle");
        // The obstacle stays inactive while its type and position are set, so the controller first
        // runs with both in place and without overlapping the body at the origin.
        obstacle.SetActive(false);
        obstacle.AddComponent<ObstacleController>().type = type;
        obstacle.transform.position = Vector3.forward * 5;
        obstacle.SetActive(true);
        Frames(2);
        Assert.Empty(player.got);
        obstacle.transform.position = Vector3.zero;
        Frames(2);
        // Two frames of overlap bring exactly one message, not one per frame, and an unrelated
        // trigger on the same spot adds none.
        Assert.Equal(new[] { message }, player.got);
        Hit("Stranger");
        Frames(1);
        Assert.Single(player.got);
    }

    [Fact]
    public void BulletDownsAShipWithAnExplosion()
    {
        UIStage hud = Controller();
        CaineController caine = Player<CaineController>();
        GameObject bullet = Hit("Bullet", typeof(ThisIsBullet));
        // The bullet's actor is the runner, and it meets the ship at z=30 on the first frame, so
        // the score lands on CaineController.
        bullet.AddComponent<TriggerEventListner>().actor = caine.gameObject;
        bullet.transform.position = Vector3.forward * 30;
        GameObject ship = Hit("Ship", typeof(ObstacleController));
        ship.GetComponent<ObstacleController>().type = ObstacleController.obstacletype.ship;
        ship.GetComponent<ObstacleController>().explosion = Prefab("Boom");
        ship.transform.position = Vector3.forward * 30;
        Frames(1);
        Assert.False(bullet.activeSelf || ship.activeSelf);
        Assert.Equal(Vector3.forward * 30, GameObject.Find("Boom(Clone)").transform.position);
        // The HUD label shows the score padded to ten digits, e.g. 103 as 0000000103.
        Assert.Equal(caine.score_.ToString("0000000000"), hud.scorelbl.text);
        Assert.InRange(caine.score_, 100, 105);
    }

    [Fact]
    public void TrainPushesTheRunnerBackToTheCentre()
    {
        Controller();
        CaineController caine = Player<CaineController>();
        // Holding right for a second takes the runner off the centre before the train is dropped
        // onto it.
        Input.SetKey(KeyCode.RightArrow, true);
        Seconds(1);
        Input.SetKey(KeyCode.RightArrow, false);
        GameObject train = Hit("Train");
        train.AddComponent<ObstacleController>().type = ObstacleController.obstacletype.train;
        train.transform.position = caine.transform.position;
        int life = caine.curLife_;
        Frames(2, 0.05f);
        // Two 0.05-second frames in the train cost 30 to 40 life, and a second after the train
        // goes, x is back between -0.4 and 0.
        Assert.InRange(caine.curLife_, life - 40, life - 30);
        train.SetActive(false);
        Seconds(1);
        Assert.InRange(caine.transform.position.x, -0.4f, 0f);
    }

    [Fact]
    public void MovingCarStopsAtABrokenOne()
    {
        GameObject car = Hit("Car", typeof(MoveForward));
        car.GetComponent<MoveForward>().speed = 10;
        car.GetComponent<MoveForward>().autoStart = true;
        GameObject bumper = Hit("Bumper");
        bumper.transform.parent = car.transform;
        bumper.AddComponent<ObstacleController>().type = ObstacleController.obstacletype.mcar;
        bumper.GetComponent<ObstacleController>().owner = car;
        GameObject wreck = Hit("Wreck");
        wreck.AddComponent<ObstacleController>().type = ObstacleController.obstacletype.bcar;
        wreck.transform.position = Vector3.forward * 3;
        Seconds(1);
        // At speed 10, with the wreck at z=3, the car must end the second between z=1.9 and 2.6,
        // stopped short of it.
        Assert.InRange(car.transform.position.z, 1.9f, 2.6f);
    }

    [Fact]
    public void EnemyBulletAndTileEndTriggerSendTheirMessages()
    {
        Receiver player = Listener(Hit("Body"));
        Hit("Shot", typeof(EnemyBullet));
        Frames(1);
        Assert.Equal(new[] { "CrashToObstacle" }, player.got);

        GameObject end = Hit("TileEnd", typeof(TriggerMessage));
        end.transform.position = Vector3.forward * 10;
        end.GetComponent<TriggerMessage>().reciever = player.gameObject;
        end.GetComponent<TriggerMessage>().method = "ReturnTile";
        // TriggerMessage calls ReturnTile on its receiver with the entering object, so the log
        // reads ReturnTile Wheel after the earlier crash at index 0.
        Hit("Wheel").transform.position = Vector3.forward * 10;
        Frames(1);
        Assert.Equal("ReturnTile Wheel", player.got[1]);
    }

    /// <summary>
    /// Hull angles for each entry point: x=3 rolls to 315 about z, x=-3 to 45, the centre at y=0
    /// tilts to 345 about x, and y=2 stays level.
    /// </summary>
    [Theory]
    [InlineData(3f, 0f, 0f, 0f, 315f)]
    [InlineData(-3f, 0f, 0f, 0f, 45f)]
    [InlineData(0f, 0f, 345f, 0f, 0f)]
    [InlineData(0f, 2f, 0f, 0f, 0f)]
    public void ShipsEnteringRollByTheirLaneAndBulletsGoToTheTrash(float x, float y, float ex, float ey, float ez)
    {
        OtherFunction other = Make<OtherFunction>("_MainController");
        ThisIsShip ship = Make<ThisIsShip>("Enemy", s => s.ship = Obj("Hull", s.transform));
        ship.transform.position = new Vector3(x, y, 0);
        other.gameObject.SendMessage("RollEnterdShip", ship.gameObject);
        Seconds(1);
        Assert.Equal(new Vector3(ex, ey, ez), ship.ship.transform.localEulerAngles);
        ship.onPath = true;
        other.gameObject.SendMessage("RollEnterdShip", ship.gameObject);
        // Once the ship is on its path, a repeat call leaves one TweenRotation on the hull for
        // ships at y≤1 and none at y=2.
        Assert.Equal(y > 1 ? 0 : 1, ship.ship.GetComponents<TweenRotation>().Length);

        GameObject bullet = Obj("Bullet");
        other.gameObject.SendMessage("DeactiveBullet", bullet);
        Assert.False(bullet.activeSelf);
        // DeactiveBullet hides the bullet and moves it under the controller's trashCan.
        Assert.Same(other.trashCan, bullet.transform.parent);
    }
}
