/*
 * While generation is on, spawns a ship every two seconds above this object, gives it a fixed
 * negative speed scaled by this object's ScrollMap, parents it under the bucket and queues it.
 * GetNearestShip peeks the oldest queued ship. When a ship obstacle is reported, DequeueObstacle
 * removes the queue head, not the object passed in.
 */
using UnityEngine;
using System.Collections;

public class ManyShipGenerator : MonoBehaviour {
	
	private const float HEIGHT = 4f;
	private const float CUR_HEIGHT = 76.25f;
	private const int POS = 4;
	private const int SPD = -60;
	
	public GameObject ship;
	public Transform bucket;
	private bool onGenerate;
	private Queue qShip = new Queue();
	private float dur = 2f;
	
	// Use this for initialization
	void Start () {
		StartShipGenerating();
		StartCoroutine(Generating());
	}
	
	public GameObject GetNearestShip(){
		if(qShip.Count < 1){
			// With no ship queued, it returns the generator's own object rather than null.
			return gameObject;
		}
		return (GameObject)qShip.Peek();
	}
	
	public void StopShipGenerating(){
		onGenerate = false;
	}
	
	public void StartShipGenerating(){
		onGenerate = true;
	}
	
	public Transform GetBucket(){
		return bucket;
	}
	
	IEnumerator Generating(){
		while (true) {
			if(onGenerate){
				GameObject created;
				created = Instantiate(ship) as GameObject;
				// Random.Range(-1, 2) yields -1, 0 or 1, so x falls in one of three lanes 4 units
				// apart. A coin flip below raises half the ships a further 4 units.
				created.transform.position = transform.position + 
											 Vector3.right * Random.Range(-1, 2) * POS +
											 Vector3.up * CUR_HEIGHT;
				if(Random.Range(0, 2) > 0){
					created.transform.position += Vector3.up * HEIGHT;
				}
				created.GetComponent<MoveForward>().speed = SPD;
				created.GetComponent<MoveForward>().map = GetComponent<ScrollMap>();
				created.name = created.name + Time.time;
				created.transform.parent = bucket;
				qShip.Enqueue(created);
			}
			yield return new WaitForSeconds(dur);
		}
		
	}
	
	public void DequeueObstacle(GameObject obj){
		ObstacleController oc = obj.GetComponent<ObstacleController>();
		print(obj.name);
		if(oc.type == ObstacleController.obstacletype.crash){
			obj.transform.parent.gameObject.SetActive(false);
		}
		
			
		if(oc.type == ObstacleController.obstacletype.ship){
			qShip.Dequeue();
			obj.SetActive(false);
		}

	}

}
