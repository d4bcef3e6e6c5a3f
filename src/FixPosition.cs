/*
 * On start, moves the object vertically so its world y equals yPos, keeping x and z.
 */
using UnityEngine;

public class FixPosition : MonoBehaviour {
	public float yPos;
	// Use this for initialization
	void Start () {
		transform.position -= Vector3.up * transform.position.y;
		transform.position += Vector3.up * yPos;
	}
}
