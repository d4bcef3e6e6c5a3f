/*
 * Scrolls water tiles backward at a fixed speed of 24, scaled by spdRate, and recycles each tile
 * ahead of the last one. It works like ScrollMap but has no curves, no decorations and no fence
 * setup at start. Its speed-change methods follow the same slowdown and recovery rules.
 */
using UnityEngine;
using System.Collections;

public class ScrollWaterTile : MonoBehaviour
{
    private const float TILE_WIDTH = 496.745f;
    private const float MAP_SPD = 24;
    private const int CURVE_DEGREE = 90;
    private const float CURVE_TIME = 2;
    private const int LEFT = 0;
    private const int RIGHT = 1;

    public GameObject terrain;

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
    
        curTile = tiles[curIdx];
        lastTile = tiles[tiles.Length - 1];
    }
    void Update()
    {
        terrain.transform.position += Vector3.back * speed * Time.deltaTime * spdRate;
    }

    void ReturnTile(GameObject sender)
    {
        // This wraps modulo 3 like ScrollMap, but the spacing uses the fixed TILE_WIDTH rather
        // than an inspector value.
        curTile = tiles[++curIdx % 3];
        sender.transform.parent.position = lastTile.position + Vector3.forward * TILE_WIDTH;
        sender.transform.parent.localEulerAngles = Vector3.zero;
        if (sender.transform.parent.gameObject.GetComponent<SetMapTileDetail>() != null)
        {
            sender.transform.parent.gameObject.GetComponent<SetMapTileDetail>().InitSetting();
        }
        lastTile = sender.transform.parent;

    }

    public Transform GetCurTile()
    {
        return curTile;
    }

    public void DeAccSpeed(float derate, float acc)
    {
        spdRate = derate;
        // Restarting the coroutine by name keeps a single recovery loop running.
        StopCoroutine("cDeaccSpeed");
        StartCoroutine("cDeaccSpeed", acc);
    }

    public void BreakSpeed(float derate)
    {
        StopCoroutine("cDeaccSpeed");
        spdRate = derate;
    }

    IEnumerator cDeaccSpeed(float acc)
    {
        while (spdRate < 1)
        {
            spdRate += acc;
            yield return new WaitForSeconds(0.02f);
        }
        spdRate = 1;
    }

}
