/*
 * Scrolls a set of track tiles toward the camera by moving their shared terrain parent backward
 * each frame, and recycles a tile by moving it one tile width ahead of the current last tile when
 * ReturnTile is received. curTile and lastTile are the shared state: curve handling rotates
 * curTile, and the decoration bucket from GenerateShipOnTrack is reparented to it. A curve needs
 * SetCurve first, because it picks dir, and then OrderForCurve and CurveTile, which read dir.
 * spdRate scales the speed and is changed by DeAccSpeed or BreakSpeed.
 */
using UnityEngine;
using System.Collections;

public class ScrollMap : MonoBehaviour
{
    private const float TILE_WIDTH = 825.6898f;
    private const int CURVE_DEGREE = 90;
    private const float CURVE_TIME = 2;
    private const int LEFT = 0;
    private const int RIGHT = 1;

    public GameObject terrain;
    public float tileWidth;
    public float MAP_SPD;
    private float speed;
    public float spdRate = 1;
    public Transform[] tiles;
    private Transform curTile;
    private Transform lastTile;
    private int curIdx;
    private int dir;

    void Start()
    {
        speed = MAP_SPD;
        for (int i = 0; i < tiles.Length; i++)
        {
            if (tiles[i].GetComponent<SetMapTileDetail>() != null)
            {
                // Every tile starts with all of its fences hidden.
                tiles[i].GetComponent<SetMapTileDetail>().InitSetting();
            }
        }
        // curIdx starts at 0, so the first array entry is current and the last array entry is the
        // tile that new tiles are placed after.
        curTile = tiles[curIdx];
        lastTile = tiles[tiles.Length - 1];

        //장식물 코드 추가
        if (this.GetComponent<GenerateShipOnTrack>() != null)
        {
            // Parenting the bucket to the current tile makes the spawned decorations move and
            // rotate with that tile.
            this.GetComponent<GenerateShipOnTrack>().GetBucket().parent = curTile;
        }
    }
    void Update()
    {
        // Moving the common parent scrolls every tile at once; at spdRate 1 it travels MAP_SPD
        // units per second along -z.
        terrain.transform.position += Vector3.back * speed * Time.deltaTime * spdRate;
    }

    void ReturnTile(GameObject sender)
    {
        Debug.Log ("ReturnTile step1");
        // The index wraps modulo 3, so the current tile cycles through the first three entries: 0,
        // 1, 2, 0.
        curTile = tiles[++curIdx % 3];
        //장식물 코드 추가
        if (this.GetComponent<GenerateShipOnTrack>() != null)
        {
            this.GetComponent<GenerateShipOnTrack>().GetBucket().parent = curTile;
        }
        // The recycled tile is the sender's parent; with lastTile at z 100 and tileWidth 50 it
        // lands at z 150, and its rotation is cleared so a curve turn from iTween doesn't carry
        // over.
        sender.transform.parent.position = lastTile.position + Vector3.forward * tileWidth;
        sender.transform.parent.localEulerAngles = Vector3.zero;
        if (sender.transform.parent.gameObject.GetComponent<SetMapTileDetail>() != null)
        {
            sender.transform.parent.gameObject.GetComponent<SetMapTileDetail>().InitSetting();
        }
        lastTile = sender.transform.parent;
        Debug.Log ("ReturnTile step2");

    }

    public Transform GetCurTile()
    {
        return curTile;
    }

    private void SetCurve()
    {
        // Random.Range with ints excludes the upper bound, so dir is LEFT or RIGHT with equal
        // odds.
        dir = Random.Range(0, 2);
        if (dir == RIGHT)
        {
            curTile.GetComponent<SetMapTileDetail>().SetFenceForTurning(dir);
        }
        else if (dir == LEFT)
        {
            curTile.GetComponent<SetMapTileDetail>().SetFenceForTurning(dir);
        }

    }

    private void OrderForCurve(GameObject player)
    {
        player.transform.parent.GetComponent<CaineController>().SetReadyToCurve(dir);
        if (dir == RIGHT)
        {
            this.GetComponent<UIStage>().SetRightTurnSign();
        }
        else if (dir == LEFT)
        {
            this.GetComponent<UIStage>().SetLeftTurnSign();
        }
    }

    private void CurveTile(GameObject player)
    {
        //장식물 코드 추가
        this.GetComponent<GenerateShipOnTrack>().GetBucket().parent = curTile;

        // The tile only rotates once the controller reports the curve input as done; otherwise
        // this call does nothing beyond reparenting the bucket.
        if (player.transform.parent.GetComponent<CaineController>().isCurvingInputDone())
        {
            Hashtable tableSet = new Hashtable();
            if (dir == LEFT)
            {
                // LEFT turns the tile +90 degrees about y and RIGHT turns it -90 degrees, over
                // CURVE_TIME seconds.
                tableSet.Add("y", CURVE_DEGREE);
                player.transform.parent.gameObject.GetComponent<CaineController>().SetTurnLeft(true);
            }
            else if (dir == RIGHT)
            {
                tableSet.Add("y", -CURVE_DEGREE);
                player.transform.parent.gameObject.GetComponent<CaineController>().SetTurnRight(true);

            }
            tableSet.Add("time", CURVE_TIME);
            tableSet.Add("oncompletetarget", gameObject);
            iTween.RotateTo(curTile.gameObject, tableSet);
            // EndCurve fires 1.4 seconds after the rotation starts, before the 2-second tween
            // finishes.
            StartCoroutine(cEndCurve(CURVE_TIME - 0.6f));//0.6: car timing fix
        }
    }

    IEnumerator cEndCurve(float dur)
    {
        yield return new WaitForSeconds(dur);
        EndCurve();
    }

    private void EndCurve()
    {
        GameObject.Find("Player_Move").GetComponent<CaineController>().EndCurvePlayer();
    }

    public void DeAccSpeed(float derate, float acc)
    {
        spdRate = derate;
        // Stopping and restarting by name means a second slowdown restarts recovery from the new
        // derate instead of running two loops.
        StopCoroutine("cDeaccSpeed");
        StartCoroutine("cDeaccSpeed", acc);
    }
    public void BreakSpeed(float derate)
    {
        // With recovery stopped, spdRate stays at derate; BreakSpeed(0) holds the map still until
        // DeAccSpeed is called.
        StopCoroutine("cDeaccSpeed");
        spdRate = derate;
    }
    IEnumerator cDeaccSpeed(float acc)
    {
        // Each step adds acc and then waits 0.02 s; from 0.3 with acc 0.02 it takes 35 steps, and
        // the final value is clamped to exactly 1.
        while (spdRate < 1)
        {
            spdRate += acc;
            yield return new WaitForSeconds(0.02f);
        }
        spdRate = 1;
    }

}
