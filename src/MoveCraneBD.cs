using UnityEngine;

public class MoveCraneBD : MonoBehaviour {
	
	float y;

	// Use this for initialization
	void Start () {
		// Random height between -35 and 0, applied to the position.
		y = Random.Range(-35f, 0f);
		Vector3 position = transform.position;
		position.y = y;
		transform.position = position;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
