/*
 * Spawns a copy of the bullet prefab again and again from a coroutine started in Start, each after
 * a random delay, and gives it a MoveForward that starts at once with a random speed. Copies from
 * a non-ship spawner get the scrolling terrain's transform for their ExlodeBackLaser.
 */
using UnityEngine;
using System.Collections;

public class LaserCreator : MonoBehaviour {
	
	public bool isShip;
	
	public GameObject bullet;
	public float minDelay;
	public float maxDelay;
	
	public float minSpd;
	public float maxSpd;
	
	public bool isLevelTwoTwo = false;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(Gen());
	}
	
	IEnumerator Gen(){
		while (true) {
			yield return new WaitForSeconds(Random.Range(minDelay, maxDelay));
			GameObject created = Instantiate(bullet) as GameObject;
			MoveForward mf = created.AddComponent<MoveForward>();
			mf.speed = Random.Range(minSpd, maxSpd);
			mf.autoStart = true;
			if(isLevelTwoTwo){
				// In this mode, bullets appear 11 units below the spawner.
				created.transform.position = transform.position + Vector3.down * 11f;
			}else{
				created.transform.position = transform.position;
			}
			if(!isShip){
				created.GetComponent<ExlodeBackLaser>().map = GameObject.Find("_MainController").GetComponent<ScrollMap>().terrain.transform;
			}
		}
	}
}
