using UnityEngine;

public class MoveCrane : MonoBehaviour {
	
	float y;
	float min = 30;
	float max = 60;
	bool plus = true;
	// Use this for initialization
	void Start () {
		y = min;
	}
	
	// Update is called once per frame
	void Update () {
		// Swings the yaw between about 30° and 60°: out at 20°/s and back at 10°/s. It overshoots
		// each bound by at most one frame's step.
		if(plus){
			y += 20 * Time.deltaTime;
			if(y > max) plus = false;
		}else{
			y -= 10 * Time.deltaTime;
			if(y < min) plus = true;
		}
		transform.rotation = Quaternion.Euler(0, y, 0);
	}
}
