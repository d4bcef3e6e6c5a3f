/*
 * Sends waves of ships along one of sixteen paths from TrackInformation. Each cycle, while
 * generation is on, it picks a path and a ship count. It spawns the ships one second apart at the
 * path's first node and tweens each one along the path with iTween. When a tween completes, iTween
 * calls DestroyThisShip on this object with the ship as its argument. Between waves it waits a
 * random delay scaled by 1.5.
 */
using UnityEngine;
using System.Collections;

public class GenerateShipOnPath : MonoBehaviour {

	public GameObject ship;
	public float tweenSpd;
	public TrackInformation track;
	public Transform bucket;
	bool onGenerate;
	public float minDelay;
	public float maxDelay;
	public int minShipCount;
	public int maxShipCount;
	
	// Use this for initialization
	void Start () {
		StartTrackShipGenerating();
		StartCoroutine(Generating());
	}
	
	IEnumerator Generating() {
		while(true) {
			if(onGenerate) {
				// The integer range excludes the maximum: with 2 and 5, a wave has 2, 3 or 4
				// ships.
				int count = Random.Range(minShipCount, maxShipCount);
				// The values 0 to 15 match the cases in GetPath one for one.
				int trNo = Random.Range(0, 16);
				for(int i=0;i<count;i++) {
					GameObject created = Instantiate(ship) as GameObject;
					created.transform.position = GetPath(trNo)[0].position;
					created.transform.parent = bucket;
					Hashtable op = new Hashtable();
					op.Add("path", GetPath(trNo));
					op.Add("movetopath", true);
					op.Add("looktarget", true);
					op.Add("speed", tweenSpd);
					op.Add("oncomplete", "DestroyThisShip");
					op.Add("oncompleteparams", created);
					op.Add("oncompletetarget", gameObject);
					iTween.MoveTo(created, op);
					// Ships of one wave leave one second apart on the same path.
					yield return new WaitForSeconds(1);
				}
			}
			// With minDelay 2 and maxDelay 4, the wait is 3 to 6 seconds.
			yield return new WaitForSeconds(Random.Range(minDelay * 1.5f, maxDelay * 1.5f));
		}
	}
	
	void DestroyThisShip(GameObject obj) {
		Destroy(obj);
	}
	
	public void StopTrackShipGenerating() {
		onGenerate = false;
	}
	public void StartTrackShipGenerating() {
		onGenerate = true;
	}
	
	public Transform GetBucket() {return bucket;}
	
	Transform[] GetPath(int no) {
		switch(no) {
			case 0: return track.P0C;
			case 1: return track.P0L;
			case 2: return track.P0R;
			
			case 3: return track.P1C;
			case 4: return track.P1L;
			case 5: return track.P1R;
			
			case 6: return track.P2LR;
			case 7: return track.P2RL;
			
			case 8: return track.P3LR;
			case 9: return track.P3RL;
			
			case 10: return track.P4C;
			case 11: return track.P4L;
			case 12: return track.P4R;
			
			case 13: return track.P5C;
			case 14: return track.P5L;
			case 15: return track.P5R;
		}
		// Any number outside 0 to 15 falls back to path P0C.
		return track.P0C;
	}
}
