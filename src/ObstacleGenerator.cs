/*
 * Every delay seconds while generation is on, picks a free lane of three, blocks it for lineDelay
 * seconds and spawns one obstacle there under the bucket. Broken vehicles stand still. Moving ones
 * drive at SPD_CAR along negative forward and also start a coroutine that lays a column of point
 * items, sometimes with a shield, in another lane. Any spawn with a MoveForward is tied to this
 * object's ScrollMap, so its speed follows the map's rate.
 */
using UnityEngine;
using System.Collections;

public class ObstacleGenerator : MonoBehaviour {
	
	private const float SPOS = 4f;
	private const float LPOS = 2f;
	public const float SPD_CAR = 40f;
	private const int TILE_SPD = -30;
	
	public GameObject[] smVehicle;
	public GameObject[] sbVehicle;
	public GameObject[] lmVehicle;
	public GameObject[] lbVehicle;
	public GameObject pointItem;
	public GameObject shieldItem;
	public GameObject fixedObsEff;
	public Transform bucket;
	/// <summary>
	/// One flag per lane, indexes 0 to 2; true means the lane may take a new obstacle.
	/// </summary>
	bool[] lineEmpty = new bool[]{true,true,true};
	private bool onGenerate;
	public float delay;
	public float lineDelay;
	
	// Use this for initialization
	void Start () {
		StartObsGenerating();
		StartCoroutine(Generating());
	}
	
	IEnumerator Generating(){
		while (true) {
			yield return new WaitForSeconds(delay);
			if(onGenerate){
				if(HasEmptyLine()){
					int setLine;
	                // Retries a random lane every 0.02 seconds until it finds a free one;
	                // HasEmptyLine has already checked that one exists.
	                do{
						setLine = Random.Range(0, 3);
						yield return new WaitForSeconds(0.02f);
					}while(!lineEmpty[setLine]);
					if(setLine <= 2){
						StartCoroutine(UseThisLine(setLine));
						SetObstacle(setLine);
					}else{
						Debug.Log("Line Error");
					}
				}
			}
		}
	}
	
	private bool HasEmptyLine(){
		bool hasEmpty = false;
		foreach(bool isEmpty in lineEmpty){
			if(isEmpty)hasEmpty = true;
		}
		return hasEmpty;
	}
	
	IEnumerator UseThisLine(int line){	
		lineEmpty[line] = false;
		yield return new WaitForSeconds(lineDelay);
		lineEmpty[line] = true;
	}

	void SetObstacle(int line){
		GameObject created;
		

		// rVal 0-99 sets the kind: 0-14 large broken (15%), 15-39 small broken (25%), 40-59 large
		// moving (20%), 60-99 small moving (40%).
		int rVal = Random.Range(0,100);

		//LargeBroken
		if(rVal < 15){
			int chooseV = Random.Range(0, lbVehicle.Length);
			bool isFire = false;
			// In the large list, only prefab index 1 spawns without the fire effect; in the small
			// list, indexes 6 and 7 do.
			if(chooseV != 1)isFire = true;
			created = Instantiate(lbVehicle[chooseV] ) as GameObject;
			// The offset is (line - 1) times the spacing, so lanes 0, 1, 2 sit at -2, 0, +2 for
			// large vehicles and -4, 0, +4 for small ones, all 1 unit up.
			created.transform.position = transform.position + 
				Vector3.right * (line - 1) * LPOS +
				Vector3.up * 1f;
			BreakVehicle(created, true, isFire);
		}//SmallBroken
		else if(rVal < 40){
			int chooseV = Random.Range(0, sbVehicle.Length);
			bool isFire = false;
			if(chooseV != 6 && chooseV != 7)isFire = true;	
			created = Instantiate(sbVehicle[chooseV]) as GameObject;
			created.transform.position = transform.position + 
				Vector3.right * (line - 1) * SPOS +
				Vector3.up * 1f;
			BreakVehicle(created, false, isFire);	
		}//LargeMoving
		else if(rVal < 60){
			created = Instantiate(GetRandomLargeMovingObstacle() ) as GameObject;
			created.transform.position = transform.position + 
							Vector3.right * (line - 1) * LPOS +
							Vector3.up * 1f;
			StartVehicle(created, line);
		}//SmallMoving
		else{
			created = Instantiate(GetRandomSmallMovingVehicle() ) as GameObject;
			created.transform.position = transform.position + 
							Vector3.right * (line - 1) * SPOS +
							Vector3.up * 1f;
			StartVehicle(created, line);
		}
		SetSpeedRate(created);
		created.transform.parent = bucket;
	}

	IEnumerator SetPointObs(int exceptLine){
		int pointLine;
		// Draws a lane other than the obstacle's, waiting 0.02 seconds per try.
		do{	
			yield return new WaitForSeconds(0.02f);
			pointLine = Random.Range(0, 3);
		}while(pointLine == exceptLine);
	   // Ten point items form a column along the lane, at forward offsets (i - 5) * 10, from -50
	   // to +40.
	   GameObject[] obss = new GameObject[10];
	    for(int i=0;i<obss.Length;i++){
				obss[i] = Instantiate(pointItem) as GameObject;
				obss[i].transform.position = transform.position +
											Vector3.right * (pointLine - 1) * SPOS +
											Vector3.up * 1f +
											Vector3.forward * (i-5) * 10f;
				obss[i].transform.parent = bucket;
				SetSpeedRate(obss[i]);
		
				// A 1-in-20 chance per item adds a shield beside it, in the one lane left after
				// excluding the obstacle's lane and the points' lane.
				if(Random.Range(0, 20) < 1){
					int theOtherLine;
					do{
						yield return new WaitForSeconds(0.02f);
						theOtherLine = Random.Range(0, 3);
					}while(theOtherLine == exceptLine || theOtherLine == pointLine);
					GameObject sItem = Instantiate(shieldItem) as GameObject;
					sItem.transform.position = transform.position + 
						Vector3.right * (theOtherLine - 1) * SPOS +
						Vector3.up * 1f +
						Vector3.forward * (i-5) * 10f;
					sItem.transform.parent = bucket;
					SetSpeedRate(sItem);
				}
			}
	}
	
	void BreakVehicle(GameObject created, bool isLarge, bool isFire){
		//MoveUpDown
		if(Application.loadedLevelName == "Stage02"){
			created.AddComponent<MoveUpDown>();
			isFire = false;
		}
		created.GetComponent<MoveForward>().speed = 0f;
		if(isFire){
			GameObject eff = Instantiate(fixedObsEff) as GameObject;
			// The effect sits one unit below the vehicle and is its child, so it follows the
			// vehicle.
			eff.transform.position = created.transform.position - Vector3.up;
			eff.transform.parent = created.transform;
			
		}
		if(Application.loadedLevelName == "Stage02"){
			created.transform.localEulerAngles = Vector3.zero;
		}
	}
	
	void StartVehicle(GameObject created, int line){
		created.GetComponent<MoveForward>().speed = -SPD_CAR;
		StartCoroutine(SetPointObs(line));
	}
	
	void SetSpeedRate(GameObject created){
		// If either object lacks the component, the spawn keeps its unscaled speed.
		if(created.GetComponent<MoveForward>() != null && GetComponent<ScrollMap>() != null){
			created.GetComponent<MoveForward>().map = GetComponent<ScrollMap>();
		}
	} 
	
	GameObject GetRandomSmallMovingVehicle(){
		return smVehicle[Random.Range(0, smVehicle.Length)];
	}
	
	GameObject GetRandomSmallBrokenVehicle(){
		return sbVehicle[Random.Range(0, sbVehicle.Length)];
	}
	
	GameObject GetRandomLargeMovingObstacle(){
		return lmVehicle[Random.Range(0, lmVehicle.Length)];
	}
	
	GameObject GetRandomLargeBrokenObstacle(){
		return lbVehicle[Random.Range(0, lbVehicle.Length)];
	}
	
	public Transform GetBucket(){
		return bucket;
	}
	
	public void StopObsGenerating(){
		onGenerate = false;
	}
	
	public void StartObsGenerating(){
		onGenerate = true;
	}
}
