/*
 * Checks the enemy spawners and shooters by timing. Each test builds a generator, advances
 * simulated seconds and inspects the active clones parented under its bucket. The tests check
 * lanes, heights, speeds and names given to clones. They also check that stopping a spawner leaves
 * existing ships in place, and that shots and explosions are destroyed after their time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : PlayWorld
{
    /// <summary>
    /// Takes a snapshot of active direct children only, so hidden ships and grandchildren drop out
    /// of the counts.
    /// </summary>
    static List<Transform> Clones(Transform parent)
    {
        return parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
    }

    [Fact]
    public void ShipsOnTrackComeInTheirLanesAtTheirSpeed()
    {
        ScrollMap map = Controller().GetComponent<ScrollMap>();
        GenerateShipOnTrack track = map.GetComponent<GenerateShipOnTrack>();
        track.ship = Prefab("Ship", typeof(MoveForward));
        track.width = 4;
        track.height = 5;
        track.spd = -20;
        track.t2 = track.t6 = true;
        track.durMin = track.durMax = 1;
        // The generator is disabled and reactivated after its fields are set, so its enable-time
        // setup runs again with these values.
        track.enabled = false;
        track.gameObject.SetActive(false);
        track.gameObject.SetActive(true);
        track.enabled = true;
        Seconds(1.6f);
        List<Transform> ships = Clones(track.bucket);
        // The two chosen lanes, with width 4 and height 5, give ships at (0, 0) and (4, 5).
        Assert.Equal(new[] { (0f, 0f), (4f, 5f) }, ships.Select(s => (s.position.x, s.position.y)).OrderBy(p => p.Item1));
        Assert.All(ships, s => Assert.Same(map, s.GetComponent<MoveForward>().map));
        Assert.All(ships, s => Assert.StartsWith("Ship(Clone)1.5", s.name));
        track.StopShipGenerating();
        Seconds(2);
        // After stopping, no new ship joins in two more seconds.
        Assert.Equal(2, Clones(track.bucket).Count);
    }

    [Fact]
    public void ShipsOnPathFollowOneOfTheTrackPathsAndGoAtItsEnd()
    {
        GenerateShipOnPath generator = Make<GenerateShipOnPath>("PathShips", g =>
        {
            g.ship = Prefab("Ship");
            g.tweenSpd = 10;
            g.minShipCount = 2;
            g.maxShipCount = 3;
            g.minDelay = g.maxDelay = 100;
            g.track = Obj("Track").AddComponent<TrackInformation>();
            // Every Transform[] field of TrackInformation gets the same two-point path from the
            // origin to z=10, so whichever path is picked, the ship runs 10 units.
            foreach (var field in typeof(TrackInformation).GetFields().Where(f => f.FieldType == typeof(Transform[])))
            {
                field.SetValue(g.track, new[] { Obj("From").transform, Obj("To").transform });
                ((Transform[])field.GetValue(g.track))[1].position = new Vector3(0, 0, 10);
            }
        });
        Seconds(0.5f);
        Transform first = Clones(generator.bucket)[0];
        Assert.Single(Clones(generator.bucket));
        Assert.InRange(first.position.z, 2f, 6f);
        Seconds(0.7f);
        // Assert.False uses Unity's object truth test, which is false once the object is
        // destroyed: the first ship is gone at the path's end while a second one runs.
        Assert.False(first);
        Assert.Single(Clones(generator.bucket));
        Seconds(1.2f);
        Assert.Empty(Clones(generator.bucket));
    }

    [Fact]
    public void ManyShipsQueueAndLeaveInOrder()
    {
        ManyShipGenerator many = Make<ManyShipGenerator>("Many", g => g.ship = Prefab("Ship", typeof(MoveForward), typeof(ObstacleController)));
        // With no ships queued, GetNearestShip returns the generator's own object.
        Assert.Same(many.gameObject, many.GetNearestShip());
        Seconds(3);
        List<Transform> ships = Clones(many.bucket);
        Assert.Equal(2, ships.Count);
        // Three seconds in, two ships sit at height 76.25 or 80.25 in lanes x = -4, 0 or 4.
        Assert.All(ships, s => Assert.Contains(s.position.y, new[] { 76.25f, 80.25f }));
        Assert.All(ships, s => Assert.Contains(Mathf.RoundToInt(s.position.x), new[] { -4, 0, 4 }));
        Assert.Same(ships[0].gameObject, many.GetNearestShip());
        ships[0].GetComponent<ObstacleController>().type = ObstacleController.obstacletype.ship;
        // Dequeueing a ship-type obstacle hides it and moves "nearest" on to the next ship.
        many.DequeueObstacle(ships[0].gameObject);
        Assert.False(ships[0].gameObject.activeSelf);
        Assert.Same(ships[1].gameObject, many.GetNearestShip());

        GameObject wreck = Obj("Wreck");
        GameObject part = Obj("Part", wreck.transform);
        part.AddComponent<ObstacleController>();
        // For a part whose controller keeps the default type, dequeueing hides the part's parent
        // wreck.
        many.DequeueObstacle(part);
        Assert.False(wreck.activeSelf);
    }

    [Fact]
    public void ShipGeneratorSendsAShipEveryTwoSeconds()
    {
        ShipGenerator generator = Make<ShipGenerator>("Ships", g => g.ship = Prefab("Ship", typeof(MoveForward)));
        Seconds(4.5f);
        List<Transform> ships = Clones(generator.bucket);
        // 4.5 seconds give three ships, each moving at -60 at height 6; after stopping, four more
        // seconds add none.
        Assert.Equal(3, ships.Count);
        Assert.All(ships, s => Assert.Equal(-60f, s.GetComponent<MoveForward>().speed));
        Assert.All(ships, s => Assert.InRange(s.position.y, 6f, 6f));
        generator.StopShipGenerating();
        Seconds(4);
        Assert.Equal(3, Clones(generator.bucket).Count);
    }

    [Theory]
    [InlineData(10f, 20f)]
    [InlineData(-30f, -120f)]
    public void ShipsFireBulletsThatTakeTheirSpeedAndGo(float shipSpeed, float bulletSpeed)
    {
        ShipAttackScript ship = Make<ShipAttackScript>("Enemy", s =>
        {
            s.gameObject.AddComponent<MoveForward>().speed = shipSpeed;
            s.bullet = Prefab("EnemyShot");
            s.minAtkDelay = s.maxAtkDelay = 1;
            s.curYpos = 2;
        });
        ship.GetComponent<MoveForward>().speed = shipSpeed;
        Seconds(1.65f);
        GameObject shot = GameObject.Find("EnemyShot(Clone)");
        MoveForward move = shot.GetComponent<MoveForward>();
        // The shot's speed follows the ship's: a ship speed of 10 gives 20, and -30 gives -120.
        Assert.Equal(bulletSpeed, move.speed);
        // The shot sits at the curYpos height and z = -10 + speed × 0.05, e.g. speed 20 gives z =
        // -9.
        Assert.Equal(new Vector3(0, 2, -10 + bulletSpeed * 0.05f), shot.transform.position);
        Seconds(3);
        Assert.False(shot);
    }

    [Fact]
    public void LasersFlyAndExplodeOnTheMapBehind()
    {
        ScrollMap map = Controller().GetComponent<ScrollMap>();
        GameObject laser = Prefab("Laser", typeof(ExlodeBackLaser));
        laser.GetComponent<ExlodeBackLaser>().explosion = new[] { Prefab("Blast") };
        LaserCreator creator = Make<LaserCreator>("Laser Gun", l =>
        {
            l.bullet = laser;
            l.minDelay = l.maxDelay = 1;
            l.minSpd = l.maxSpd = 50;
            l.isLevelTwoTwo = true;
        });
        Seconds(1.05f);
        GameObject shot = GameObject.Find("Laser(Clone)");
        Assert.Equal(50f, shot.GetComponent<MoveForward>().speed);
        // One second in, a laser of speed 50 is at height -11 and targets the scroll map's
        // terrain.
        Assert.Equal(-11f, shot.transform.position.y);
        Assert.Same(map.terrain.transform, shot.GetComponent<ExlodeBackLaser>().map);
        Seconds(1.5f);
        Assert.False(shot);
        // The blast ends up under the terrain and is gone 2.1 seconds later.
        Transform blast = Clones(map.terrain.transform).First(t => t.name == "Blast(Clone)");
        Seconds(2.1f);
        Assert.False(blast);
    }
}
