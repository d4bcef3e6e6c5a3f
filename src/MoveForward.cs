/*
 * While moving is on, each frame pushes the object along its own forward axis at speed units per
 * second. When a ScrollMap is set, that is multiplied by the map's spdRate. The line number is
 * only stored and returned, and it is -1 until set.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour {
	
	public ScrollMap map;
	Transform thisTransform;
	public bool autoStart;
	public float speed;
	bool onMoving;
	private int lineNum = -1;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		if(autoStart) StartMoving();
	}
	
	// Update is called once per frame
	void Update () {
		if(onMoving){
			if(map){
				thisTransform.position += 
					thisTransform.forward * Time.deltaTime * speed * map.spdRate;
			}else {
				thisTransform.position += 
					thisTransform.forward * Time.deltaTime * speed;
			}
		}
	}
	
	public void StopMoving(){
		onMoving = false;
	}
	
	public void StartMoving(){
		onMoving = true;
	}
	
	public void SetLine(int num){
		lineNum = num;
	}
	
	public int GetLine(){
		return lineNum;
	}
	
	
}
