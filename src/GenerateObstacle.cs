/*
 * Spawns moving obstacles in three lanes, each placed at x = (lane - 1) * LINE_POS relative to
 * this object. Start launches either six car coroutines (a small-car and a big-car loop per lane)
 * or train loops for lanes 0 and 2, plus one loop for other obstacles. Each spawned object's
 * MoveForward is pointed at this object's ScrollMap and started. lineEmpty stops a second train
 * from entering an occupied lane until DeactiveObstacle frees it. The Start and Stop methods only
 * set flags that the loops check, and cars and trains share onTrainGen.
 */
using UnityEngine;
using System.Collections;

public class GenerateObstacle : MonoBehaviour {

	private const float LINE_POS = 4.25f;
	/// <summary>
	/// One flag per lane, 0 to 2, shared by the train coroutines.
	/// </summary>
	bool[] lineEmpty = {true, true, true};
	
	public float carSpd;
	public float mapSpd;
	public bool useCar;
	public GameObject[] prefabObs;
	public GameObject[] prefabTrain;
	public GameObject[] prefabMCar;
	public GameObject[] prefabBCar;
	public GameObject pointItem;
	public GameObject shieldItem;
	public Transform map;
	public Transform bucket;
	bool onTrainGen;
	bool onObsGen;
	public float minTrainDelay;
	public float maxTrainDelay;
	public float minObsDelay;
	public float maxObsDelay;
	
	void Start () {
		StartObsGenerating();
		StartTrainGenerating();
		if(useCar) {
			StartCoroutine(GenerateMCar(0));
			StartCoroutine(GenerateMCar(1));
			StartCoroutine(GenerateMCar(2));
			StartCoroutine(GenerateBCar(0));
			StartCoroutine(GenerateBCar(1));
			StartCoroutine(GenerateBCar(2));
		}
		else {
			StartCoroutine(GenerateTrain(0));
			StartCoroutine(GenerateTrain(2));
		}
		StartCoroutine(GenerateOtherObs());
	}
	
	IEnumerator GenerateTrain(int track) {
		while(true) {
			// This integer range gives a wait of 4 to 7 seconds before each check.
			yield return new WaitForSeconds(Random.Range(4,8));
			if(onTrainGen) {
				// An occupied lane skips the longer delay below and goes straight back to the 4 to
				// 7 second wait.
				if(!lineEmpty[track]) continue;
				// The lane is marked before spawning, so it stays reserved until DeactiveObstacle
				// clears it.
				lineEmpty[track] = false;
				SetTrain(track);
			}
			yield return new WaitForSeconds(Random.Range(minTrainDelay, maxTrainDelay));
		}
	}
	
	IEnumerator GenerateOtherObs() {
		while(true) {
			yield return new WaitForSeconds(Random.Range(1,4));
			if(onObsGen) {
				SetObs();
			}
			yield return new WaitForSeconds(Random.Range(minObsDelay, maxObsDelay));
		}
	}
	
	void SetTrain(int line) {
		// Lane 0 gives -4.25, lane 1 gives 0, and lane 2 gives 4.25.
		float xPos = (line-1) * LINE_POS;
		int rnd = Random.Range(0, prefabTrain.Length);
		GameObject created = Instantiate(prefabTrain[rnd]) as GameObject;
		created.transform.position = transform.position + Vector3.right * xPos;
		created.transform.parent = bucket;
		created.GetComponent<MoveForward>().SetLine(line);
		created.GetComponent<MoveForward>().map = this.GetComponent<ScrollMap>();
		// Prefab index 0 moves at carSpd, and every other train prefab moves at mapSpd.
		if(rnd>0) created.GetComponent<MoveForward>().speed = mapSpd;
		else created.GetComponent<MoveForward>().speed = carSpd;
		created.GetComponent<MoveForward>().StartMoving();
	}
	void SetObs() {
		int rnd = Random.Range(0, prefabObs.Length);
		GameObject created = Instantiate(prefabObs[rnd]) as GameObject;
		created.transform.position = transform.position;
		created.transform.parent = bucket;
		created.GetComponent<MoveForward>().map = this.GetComponent<ScrollMap>();
		created.GetComponent<MoveForward>().speed = 0;
		created.GetComponent<MoveForward>().StartMoving();
		// The obstacle sits under bucket only briefly; its final parent is map.
		created.transform.parent = map;
	}
	
	void DeactiveObstacle(GameObject obj) {
		// obj's parent is expected to carry the MoveForward. If it does, its lane is freed, and
		// only lane numbers of 0 or above index lineEmpty.
		if(obj.transform.parent.gameObject.GetComponent<MoveForward>()) {
			int line = obj.transform.parent.gameObject.GetComponent<MoveForward>().GetLine();
			if(line>=0) lineEmpty[line] = true;
		}
		// The parent is deactivated whether or not it had a MoveForward.
		obj.transform.parent.gameObject.SetActive(false);
	}
	
	void StartVehicle(GameObject created, int line) {
		created.GetComponent<MoveForward>().speed = -carSpd;
	}
	IEnumerator GenerateBCar(int track) {
		while(true) {
		// Waits 10 to 29 seconds between big cars in each lane. These loops check onTrainGen and
		// ignore lane occupancy.
		yield return new WaitForSeconds(Random.Range(10,30));
		if(onTrainGen) {
			SetBCar(track);
		}
	}}
	IEnumerator GenerateMCar(int track) {
		while(true) {
		yield return new WaitForSeconds(Random.Range(5,20));
		if(onTrainGen) {
			SetMCar(track);
		}
	}}
	
	void SetBCar(int line) {
		float xPos = (line-1) * LINE_POS;
		int rnd = Random.Range(0, prefabBCar.Length);
		GameObject created = Instantiate(prefabBCar[rnd]) as GameObject;
		// Each car is destroyed 30 seconds after spawning, wherever it is.
		Destroy(created, 30);
		// Cars spawn 10 units lower than trains and obstacles.
		created.transform.position = transform.position + Vector3.right * xPos + Vector3.down * 10;
		created.transform.parent = bucket;
		created.GetComponent<MoveForward>().SetLine(line);
		created.GetComponent<MoveForward>().map = this.GetComponent<ScrollMap>();
		// Big cars get speed 0, while small cars below get carSpd.
		created.GetComponent<MoveForward>().speed = 0;
		created.GetComponent<MoveForward>().StartMoving();
	}
	
	void SetMCar(int line) {
		float xPos = (line-1) * LINE_POS;
		int rnd = Random.Range(0, prefabMCar.Length);
		GameObject created = Instantiate(prefabMCar[rnd]) as GameObject;
		Destroy(created, 30);
		created.transform.position = transform.position + Vector3.right * xPos + Vector3.down * 10;
		created.transform.parent = bucket;
		created.GetComponent<MoveForward>().SetLine(line);
		created.GetComponent<MoveForward>().map = this.GetComponent<ScrollMap>();
		created.GetComponent<MoveForward>().speed = carSpd;
		created.GetComponent<MoveForward>().StartMoving();
	}
	
	public Transform GetBucket() {return bucket;}
	public void StopTrainGenerating() {
		onTrainGen = false;
	}
	public void StartTrainGenerating() {
		onTrainGen = true;
	}
	public void StopObsGenerating() {
		onObsGen = false;
	}
	public void StartObsGenerating() {
		onObsGen = true;
	}
}
