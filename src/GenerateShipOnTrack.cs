/*
 * Spawns ships at up to six spawn points on a grid of three lanes and two heights, chosen by t1 to
 * t6, each with its own coroutine. Each point waits durMin to durMax seconds, scaled by 1.5,
 * between spawns. It usually spawns a ship; with genCon there is a 1-in-100 chance of the con
 * prefab instead. It then sets the spawned object's MoveForward speed and ScrollMap and parents it
 * under bucket. StartShipGenerating and StopShipGenerating only gate the spawning.
 */
using UnityEngine;
using System.Collections;

public class GenerateShipOnTrack : MonoBehaviour {

	public bool t1;
	public bool t2;
	public bool t3;
	public bool t4;
	public bool t5;
	public bool t6;
	
	public float height;
	public float width;
	
	public float spd;
	public GameObject ship;
	public bool genCon;
	public GameObject con;
	public Transform bucket;
	public Transform map;

	bool onGenerate;
	public float durMin;
	public float durMax;
	
	// Use this for initialization
	void Start () {
		StartShipGenerating();
		// t1 to t3 are the left, centre and right lanes at ground height; t4 to t6 are the same
		// lanes raised by height.
		if(t1) StartCoroutine(Generating(-width, 0));
		if(t2) StartCoroutine(Generating(0, 0));
		if(t3) StartCoroutine(Generating(width, 0));
		if(t4) StartCoroutine(Generating(-width, height));
		if(t5) StartCoroutine(Generating(0, height));
		if(t6) StartCoroutine(Generating(width, height));
	}
	
	IEnumerator Generating(float x, float y) {
		while(true) {
			yield return new WaitForSeconds(Random.Range(durMin * 1.5f, durMax * 1.5f));
			if(onGenerate) {
				int ran = Random.Range(0, 100);
				GameObject created;
				// ran is 0 to 99, so ran == 0 is one draw in a hundred.
				if(ran == 0 && genCon) {
					created = Instantiate(con) as GameObject;
					created.GetComponent<MoveForward>().autoStart = true;
				}
				else {
					created = Instantiate(ship) as GameObject;
				}
				created.GetComponent<MoveForward>().speed = spd;
				created.GetComponent<MoveForward>().map = this.GetComponent<ScrollMap>();
				created.transform.parent = bucket;
				// Set after parenting, so the position is in world space.
				created.transform.position = transform.position + Vector3.right * x + Vector3.up * y;
				// Appends the spawn time to the clone's name, for example "(Clone)12.5" at the
				// end.
				created.name += Time.time;
			}
		}
	}
	
	public void StopShipGenerating() {
		onGenerate = false;
	}
	public void StartShipGenerating() {
		onGenerate = true;
	}
	
	public Transform GetBucket() {return bucket;}
}
