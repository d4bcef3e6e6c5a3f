using UnityEngine;

public class RollCamera : MonoBehaviour {


	public GameObject rollThis;
	public GameObject joystick;



	// Update is called once per frame
	void Update () {
	
	}

}
