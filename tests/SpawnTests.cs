/*
 * Covers the scrolling maps and the spawners of vehicles, trains, obstacles and items. The map
 * tests step time and check the terrain position, the speed rate, and how ReturnTile moves a
 * passed tile ahead and resets it. The spawner tests build each generator with Make, wiring
 * prefabs in its setup, then count and place the active clones under its bucket or map.
 * Random.seed is fixed where counts depend on chance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawnTests : PlayWorld
{
    static List<Transform> Under(Transform parent, string name)
    {
        // Returns only direct, active children whose name starts with the prefix, so deactivated
        // obstacles drop out of the counts.
        return parent.Cast<Transform>().Where(t => t.name.StartsWith(name) && t.gameObject.activeSelf).ToList();
    }

    [Fact]
    public void MapScrollsBackAndPutsAPassedTileAfterTheLast()
    {
        ScrollMap map = Controller().GetComponent<ScrollMap>();
        Transform[] tiles = map.tiles;
        // At rate 1 the terrain moves back 10 units a second. At rate 0.5 the next second adds 5,
        // giving -15.
        Seconds(1);
        Assert.Equal(-10f, map.terrain.transform.position.z, 2);
        map.spdRate = 0.5f;
        Seconds(1);
        Assert.Equal(-15f, map.terrain.transform.position.z, 2);

        // Tile 0 is turned and fenced so the final checks show ReturnTile clearing both when it
        // recycles the tile.
        tiles[0].localEulerAngles = new Vector3(0, 90, 0);
        tiles[0].GetComponent<SetMapTileDetail>().fence[1].SetActive(true);
        foreach (int i in new[] { 0, 1, 2, 0 })
        {
            // Returning tile i puts it 100 units past tiles[(i + 2) % 3] and makes tiles[(i + 1) %
            // 3] current. For example, returning tile 2 places it 100 past tile 1 and makes tile 0
            // current.
            map.gameObject.SendMessage("ReturnTile", Obj("End", tiles[i]));
            Assert.Equal(tiles[(i + 2) % 3].position.z + 100, tiles[i].position.z, 2);
            Assert.Same(tiles[(i + 1) % 3], map.GetCurTile());
        }
        Assert.Equal(Vector3.zero, tiles[0].localEulerAngles);
        Assert.False(tiles[0].GetComponent<SetMapTileDetail>().fence[1].activeSelf);
    }

    [Fact]
    public void MapSlowsAndRecoversOrBreaksAndHolds()
    {
        ScrollMap map = Controller().GetComponent<ScrollMap>();
        // DeAccSpeed lowers the rate and lets it climb back, part way after 1 s and at 1 after 2
        // s. BreakSpeed(0) right after it holds the rate at 0 instead.
        map.DeAccSpeed(0.3f, 0.02f);
        Seconds(1);
        Assert.InRange(map.spdRate, 0.5f, 0.99f);
        Seconds(1);
        Assert.Equal(1f, map.spdRate);
        map.DeAccSpeed(0.3f, 0.02f);
        map.BreakSpeed(0);
        Seconds(1);
        Assert.Equal(0f, map.spdRate);
    }

    [Fact]
    public void WaterScrollsAtItsFixedSpeedAndRecyclesTiles()
    {
        ScrollWaterTile water = Make<ScrollWaterTile>("Water", w => w.tiles = new[] { Obj("W0").transform, Obj("W1").transform, Obj("W2").transform });
        Seconds(1);
        // The water moves back 24 units a second, and a returned water tile lands at z = 496.745.
        Assert.Equal(-24f, water.terrain.transform.position.z, 2);
        water.gameObject.SendMessage("ReturnTile", Obj("End", water.tiles[0]));
        Assert.Equal(496.745f, water.tiles[0].position.z, 2);
        Assert.Same(water.tiles[1], water.GetCurTile());
        // Half a second after DeAccSpeed the water rate is already back to 1.
        water.DeAccSpeed(0.5f, 0.1f);
        Seconds(0.5f);
        Assert.Equal(1f, water.spdRate);
    }

    /// <summary>
    /// Fills smVehicle, sbVehicle, lmVehicle and lbVehicle by reflection with one MoveForward
    /// prefab each. The two-letter names make every clone name nine characters, e.g. "sm(Clone)",
    /// which is how the tests pick vehicles out from other children.
    /// </summary>
    ObstacleGenerator Vehicles(float delay, float lineDelay)
    {
        return Make<ObstacleGenerator>("Generator", g =>
        {
            foreach (string kind in new[] { "sm", "sb", "lm", "lb" })
                g.GetType().GetField(kind + "Vehicle").SetValue(g, new[] { Prefab(kind, typeof(MoveForward)) });
            g.pointItem = Prefab("Point");
            g.shieldItem = Prefab("Shield");
            g.fixedObsEff = Prefab("Fire");
            g.delay = delay;
            g.lineDelay = lineDelay;
        });
    }

    static int Lane(Transform vehicle)
    {
        // Maps x to lane 0, 1 or 2, dividing by 2 for names starting with 'l' and by 4 otherwise.
        // A small vehicle at x = 4 gives 1 + 1 = 2, and a large one at x = -2 gives -1 + 1 = 0.
        return Mathf.RoundToInt(vehicle.position.x / (vehicle.name[0] == 'l' ? 2 : 4)) + 1;
    }

    [Theory]
    [InlineData("Stage01")]
    [InlineData("Stage02")]
    public void VehiclesComeOnlyInFreeLanesStandingBrokenOrDrivingWithAPointTrail(string level)
    {
        // The loaded level decides how a broken vehicle is marked: Stage01 adds a Fire child,
        // Stage02 a MoveUpDown component.
        Application.LoadLevel(level);
        Frames(1);
        ObstacleGenerator generator = Vehicles(0.1f, 10);
        // With a 0.1 s delay, 2 s fill every lane once: three vehicles in lanes 0 to 2, broken
        // ones standing and moving ones at -SPD_CAR.
        Seconds(2);
        List<Transform> vehicles = generator.bucket.Cast<Transform>().Where(t => t.name.Length == 9 && t.name.EndsWith("(Clone)")).ToList();
        Assert.Equal(3, vehicles.Count);
        Assert.Equal(new[] { 0, 1, 2 }, vehicles.Select(Lane).OrderBy(l => l));
        foreach (Transform v in vehicles)
        {
            bool broken = v.name[1] == 'b';
            Assert.Equal(broken ? 0f : -ObstacleGenerator.SPD_CAR, v.GetComponent<MoveForward>().speed);
            Assert.Equal(broken && level == "Stage01", v.FindChild("Fire(Clone)") != null);
            Assert.Equal(broken && level == "Stage02", v.GetComponent<MoveUpDown>() != null);
        }
        List<Transform> points = Under(generator.bucket, "Point");
        // Each moving vehicle leaves ten points, all in the lanes at x -4, 0 or 4.
        Assert.Equal(10 * vehicles.Count(v => v.name[1] == 'm'), points.Count);
        Assert.All(points, p => Assert.Contains(Mathf.RoundToInt(p.position.x), new[] { -4, 0, 4 }));
    }

    [Fact]
    public void VehicleKindsFollowTheStatedSplit()
    {
        // The fixed seed and 600 short frames give over 200 vehicles. That is enough for each
        // kind's share to land within 0.08 of 40% sm, 25% sb, 20% lm and 15% lb.
        Random.seed = 7;
        ObstacleGenerator generator = Vehicles(0.01f, 0);
        generator.bucket.gameObject.SetActive(false);
        Frames(600);
        var kinds = generator.bucket.Cast<Transform>().Where(t => t.name.Length == 9).GroupBy(t => t.name.Substring(0, 2)).ToDictionary(g => g.Key, g => g.Count());
        float total = kinds.Values.Sum();
        Assert.True(total > 200);
        foreach (var (kind, share) in new[] { ("lb", 0.15f), ("sb", 0.25f), ("lm", 0.2f), ("sm", 0.4f) })
            Assert.InRange(kinds[kind] / total, share - 0.08f, share + 0.08f);
    }

    [Fact]
    public void TrainsRunOneAtATimeOnTheOuterLanesAndObstaclesStand()
    {
        // The train carries a Tail child, which is the object DeactiveObstacle receives to take
        // the train away.
        GameObject train = Prefab("Train", typeof(MoveForward));
        Obj("Tail", train.transform);
        GenerateObstacle spawner = Make<GenerateObstacle>("Spawner", g =>
        {
            g.prefabTrain = new[] { train };
            g.prefabObs = new[] { Prefab("Rock", typeof(MoveForward)) };
            g.carSpd = 30;
            g.minTrainDelay = g.maxTrainDelay = g.minObsDelay = g.maxObsDelay = 1;
        });
        // After 8 s there is one train in each outer lane, at x -4.25 and 4.25, moving at carSpd,
        // and rocks stand under the map at the origin.
        Seconds(8);
        List<Transform> trains = Under(spawner.bucket, "Train");
        Assert.Equal(new[] { -4.25f, 4.25f }, trains.Select(t => t.position.x).OrderBy(x => x));
        Assert.All(trains, t => Assert.Equal(30f, t.GetComponent<MoveForward>().speed));
        Assert.NotEmpty(Under(spawner.map, "Rock"));
        Assert.All(Under(spawner.map, "Rock"), r => Assert.Equal(Vector3.zero, r.position));
        // Ten seconds later there are still only two trains. Once the left one is deactivated, a
        // new one appears in its lane within 9 s.
        Seconds(10);
        Assert.Equal(2, Under(spawner.bucket, "Train").Count);
        Transform left = trains.First(t => t.position.x < 0);
        spawner.gameObject.SendMessage("DeactiveObstacle", left.FindChild("Tail").gameObject);
        Assert.False(left.gameObject.activeSelf);
        Seconds(9);
        Assert.Single(Under(spawner.bucket, "Train"), t => t.position.x < 0);
    }

    [Fact]
    public void CarModeSendsMovingAndBrokenCarsInEveryLaneAndNoTrains()
    {
        GenerateObstacle spawner = Make<GenerateObstacle>("Spawner", g =>
        {
            // With useCar on, no trains are spawned. Broken cars appear in all three lanes at y =
            // -10, and moving cars take carSpd. The obstacle delay of 100 keeps rocks out of the
            // 30 s run.
            g.useCar = true;
            g.carSpd = 30;
            g.prefabTrain = new[] { Prefab("Train", typeof(MoveForward)) };
            g.prefabMCar = new[] { Prefab("MCar", typeof(MoveForward)) };
            g.prefabBCar = new[] { Prefab("BCar", typeof(MoveForward)) };
            g.prefabObs = new[] { Prefab("Rock", typeof(MoveForward)) };
            g.minObsDelay = g.maxObsDelay = 100;
        });
        Seconds(30);
        Assert.Empty(Under(spawner.bucket, "Train"));
        List<Transform> broken = Under(spawner.bucket, "BCar");
        Assert.Equal(new[] { -4.25f, 0f, 4.25f }, broken.Select(t => t.position.x).Distinct().OrderBy(x => x));
        Assert.All(broken, t => Assert.Equal(-10f, t.position.y));
        Assert.All(Under(spawner.bucket, "MCar"), t => Assert.Equal(30f, t.GetComponent<MoveForward>().speed));
    }

    [Fact]
    public void ItemsComeInRowsBesideTheFreeLane()
    {
        // Each 1.25 s batch of items sits in at most two lanes and one row, at x -4, 0 or 4. Each
        // batch is destroyed before the next so batches are counted apart. Twenty batches are
        // expected to yield 5 to 40 items.
        Random.seed = 3;
        GenerateItemOnTrack items = Make<GenerateItemOnTrack>("Items", g =>
        {
            g.shieldItem = Prefab("Shield");
            g.hpItem = Prefab("Health");
            g.width = 4;
            g.height = 5;
            g.durMin = g.durMax = 1;
        });
        int seen = 0;
        for (int batch = 0; batch < 20; batch++)
        {
            Seconds(1.25f);
            List<Transform> placed = items.map.Cast<Transform>().ToList();
            seen += placed.Count;
            Assert.True(placed.Select(t => t.position.x).Distinct().Count() <= 2);
            Assert.True(placed.Select(t => t.position.y).Distinct().Count() <= 1);
            Assert.All(placed, t => Assert.Contains(t.position.x, new[] { -4f, 0f, 4f }));
            placed.ForEach(t => Object.Destroy(t.gameObject));
        }
        Assert.InRange(seen, 5, 40);
    }
}
