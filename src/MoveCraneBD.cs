using UnityEngine;

public class MoveCraneBD : MonoBehaviour {
	
	float y;

	// Use this for initialization
	void Start () {
		// Random height between -35 and 0, applied to the position.
		y = Random.Range(-35f, 0f);
		Vector3 a = transform.position;
		a.y = y;
		transform.position = a;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
