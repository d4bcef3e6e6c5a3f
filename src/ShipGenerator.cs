/*
 * Spawns a ship above this object every two seconds while generation is on, gives it a fixed speed
 * and this object's ScrollMap, and gathers the ships under bucket.
 */
using UnityEngine;
using System.Collections;

public class ShipGenerator : MonoBehaviour
{
    private const float HEIGHT = 6f;
    private const int POS = 4;
    private const int SPD = -60;
    public GameObject ship;
    public Transform bucket;
    private bool onGenerate;
    private float dur=2f;

    void Start ()
    {
        StartShipGenerating();
        StartCoroutine(Generating());
	}

    public void StopShipGenerating()
    {
        // The loop keeps waking every two seconds; this flag only skips the spawn.
        onGenerate = false;
    }

    public void StartShipGenerating()
    {
        onGenerate = true;
    }

    IEnumerator Generating()
    {
        while (true)
        {
            if (onGenerate == true)
            {
                GameObject created = Instantiate(ship) as GameObject;
                // The integer Random.Range(-1, 2) yields -1, 0 or 1, so ships appear in one of
                // three lanes one unit apart, at height 6.
                created.transform.position = transform.position + Vector3.right * Random.Range(-1, 2)  + Vector3.up * HEIGHT;
                created.GetComponent<MoveForward>().speed = SPD;
                created.GetComponent<MoveForward>().map = this.GetComponent<ScrollMap>();
                // Appending Time.time gives each clone a distinct name.
                created.name += Time.time;
                created.transform.parent = bucket;
            }
            yield return new WaitForSeconds(dur);
        }
    }

    public Transform GetBucket ()
    {
        return bucket;
    }

}
