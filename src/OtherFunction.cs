/*
 * Mutes or unmutes the background music from the AudioState preference, parks spent bullets
 * inactive under a trash transform, and tilts an entering ship's model by where it is.
 */
using UnityEngine;

public class OtherFunction : MonoBehaviour {
	
	public Transform trashCan;
	public AudioSource bgm;
	
	void Start(){
		SetBgm();
	}
	
	void DeactiveBullet(GameObject obj){
		obj.SetActive(false);
		obj.transform.parent = trashCan;
	}
	
	public void SetBgm(){
		// 0, which a missing key also returns, unmutes; 1 and 2 mute; other values leave the
		// setting unchanged.
		switch(PlayerPrefs.GetInt("AudioState")){
			case 0:
				bgm.mute = false;
				break;
			case 1:
				bgm.mute = true;
				break;
			case 2:
				bgm.mute = true;
				break;
		}
	}
	
	void RollEnterdShip(GameObject obj){
		
		if(obj.GetComponent<ThisIsShip>()){
			if(obj.GetComponent<ThisIsShip>().onPath){
				return;
			}
			// A ship right of x = 2 rolls -45 degrees about z, and one left of -2 rolls 45. A
			// central ship at or below y = 1 pitches -15 about x. Ships on a path are skipped.
			if(obj.transform.position.x > 2){
				TweenRotation tr = obj.GetComponent<ThisIsShip>().ship.AddComponent<TweenRotation>();
				tr.from = Vector3.zero;
				tr.to = Vector3.forward * (-45);
				tr.duration = 0.75f;
			}else if(obj.transform.position.x < -2){
				TweenRotation tr = obj.GetComponent<ThisIsShip>().ship.AddComponent<TweenRotation>();
				tr.from = Vector3.zero;
				tr.to = Vector3.forward * (45);
				tr.duration = 0.75f;
			}else{
				if(obj.transform.position.y > 1){
					return;
				}
				TweenRotation tr = obj.GetComponent<ThisIsShip>().ship.AddComponent<TweenRotation>();
				tr.from = Vector3.zero;
				tr.to = Vector3.right * (-15);
				tr.duration = 0.75f;
			}
		}
		
	}
}
