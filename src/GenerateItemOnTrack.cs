/*
 * Drops shield and health pickups along the track every durMin to durMax seconds while generation
 * is on. Each wave walks ten slots spaced 10 units apart along z. Each slot has a 1-in-20 chance
 * of a shield and a 1-in-20 chance of health. StartItemGenerating and StopItemGenerating only gate
 * the spawning; the timer keeps running.
 */
using UnityEngine;
using System.Collections;

public class GenerateItemOnTrack : MonoBehaviour {

	public bool isLevelTwoTwo;
	public float height;
	public float width;
	public GameObject pointItem;
	public GameObject shieldItem;
	public GameObject hpItem;
	public Transform map;
	bool onGenerate;
	public float durMin;
	public float durMax;
	
	// Use this for initialization
	void Start () {
		StartItemGenerating();
		StartCoroutine(Generating());
	}

	IEnumerator Generating() {
		while(true) {
			yield return new WaitForSeconds(Random.Range(durMin, durMax));
			if(onGenerate) {
				// Integer Random.Range excludes its top value, so rW is -1, 0 or 1 and rH is 0 or
				// 1.
				int rW = Random.Range(-1, 2);
				int rH = Random.Range(0, 2);
				GameObject[] obss = new GameObject[10];
				for(int i=0;i<obss.Length;i++){
					// A draw of 0 gives a shield, 1 gives health, and 2 to 19 leave the slot
					// empty.
					int setItem = Random.Range(0, 20);
					if(setItem<1) {
						int otherW;
						do {
							yield return new WaitForSeconds(0.02f);
							otherW = Random.Range(-1, 2);
						} while(otherW == rW);
						GameObject sItem = Instantiate(shieldItem) as GameObject;
						// The slot offset along z is (i - 5) * 10, from -50 for i = 0 to +40 for i
						// = 9. The isLevelTwoTwo variant also lowers the item by 11 units.
						if(isLevelTwoTwo) sItem.transform.position = transform.position + Vector3.right * otherW * width + Vector3.up * rH * height + Vector3.forward * (i - 5) * 10 + Vector3.down * 11;
						else sItem.transform.position = transform.position + Vector3.right * otherW * width + Vector3.up * rH * height + Vector3.forward * (i - 5) * 10;
						sItem.transform.parent = map;
					}
					else if(setItem<2) {
						int otherW;
						do {
							yield return new WaitForSeconds(0.02f);
							otherW = Random.Range(-1, 2);
						} while(otherW == rW);
						GameObject sItem = Instantiate(hpItem) as GameObject;
						if(isLevelTwoTwo) sItem.transform.position = transform.position + Vector3.right * otherW * width + Vector3.up * rH * height + Vector3.forward * (i - 5) * 10 + Vector3.down * 11;
						else sItem.transform.position = transform.position + Vector3.right * otherW * width + Vector3.up * rH * height + Vector3.forward * (i - 5) * 10;
						sItem.transform.parent = map;
					}
				}
			}
		}
	}
	
	public void StopItemGenerating() {
		onGenerate = false;
	}
	public void StartItemGenerating() {
		onGenerate = true;
	}
}
