/*
 * Bobs the object vertically on a cosine wave, with a random starting phase per copy.
 */
using UnityEngine;

public class MoveUpDown : MonoBehaviour {
	
	public float rVl;
	public float timer;
	
	void Start(){
		rVl = Random.Range(-10f , 10f);
		timer = rVl;
	}
	
	void Update(){
		timer += Time.deltaTime;
		float cos = Mathf.Cos(timer * 5);
		Vector3 pos = transform.position;
		pos.y += cos/75;
		transform.position = pos;
	}

}
