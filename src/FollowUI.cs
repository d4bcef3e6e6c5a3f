/*
 * Every frame, places uipos at the point in the UI camera's view that matches where the main
 * camera sees objpos, with z forced to 0.
 */
using UnityEngine;

public class FollowUI : MonoBehaviour {
	public Transform uipos; public Transform objpos;
	public Camera uicam; public Camera maincam;
	
	// Update is called once per frame
	void Update () {
		Vector3 result = uicam.ViewportToWorldPoint(maincam.WorldToViewportPoint(objpos.position));
		result.z = 0;
		uipos.position = result;
	}
}
