/*
 * Waits a random 0.3 to 1.5 seconds, then spawns one randomly chosen explosion prefab at this
 * object's position under map. The explosion is removed after two seconds, and this object is
 * destroyed at once.
 */
using UnityEngine;
using System.Collections;

public class ExlodeBackLaser : MonoBehaviour {
	public GameObject[] explosion;
	public Transform map;
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(Random.Range(0.3f, 1.5f));
		GameObject created = Instantiate(explosion[Random.Range(0, explosion.Length)]) as GameObject;
		created.transform.position = transform.position;
		created.transform.parent = map;
		Destroy(created, 2);
		Destroy(gameObject);
	}
}
