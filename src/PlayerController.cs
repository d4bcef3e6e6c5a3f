/*
 * Handles the player's pickups: shield and energy items are capped at their maxima, and each
 * pickup adds score and pushes it to the UIStage on cp. KillShip adds a fixed 100 points. Pickups
 * play itemAudioClip unless the AudioState preference is 2, in which case the device vibrates
 * instead.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public int subLife_ = -10;
	public int bigCrash_ = -50;
	public int crash_ = -30;
	public int shield_ = -10;
	public int bullet_ = -1;
	public int shootDown_ = 50;
	public int getEnergy_ = 100;
	public int getEnergyScore_ = 500;
	public int getStarScore_ = 500;
	public int getShieldScore_ = 500;


	public int initLife_ = 600;
	public int curLife_;

	public float oldTime_;

	public Joystick joystick;

	public AudioClip warningAudioClip;
	public AudioClip itemAudioClip;
	public AudioClip gunAudioClip;
	public AudioClip ShieldAudioClip;

	// 쉴드
	public int curShield = 5;

	// 체력
	public int curHealth = 5;

	public StageTimer stage;

	public bool onShield;
	public bool onAttack;

	public GameObject cp;

	private void RestoreShield(GameObject obj) {
		
		obj.SetActive(false);
		// Switching getEff off and then on restarts its activation, so the pickup effect plays
		// again even if it is still active.
		getEff.SetActive(false);
		getEff.SetActive(true);


		curShield++;
		if(curShield > 5) {
			curShield = 5;
		}

		if(PlayerPrefs.GetInt("AudioState") != 2) {
			AudioSource.PlayClipAtPoint(itemAudioClip, new Vector3(1.0f, 1.0f, 1.0f));	
		}
		else {
			Handheld.Vibrate();
		}
		score_ += getShieldScore_;
		cp.GetComponent<UIStage>().SetScore(score_);
		
	}
	
	private void RecureHealth(GameObject obj) {


		if(PlayerPrefs.GetInt("AudioState") != 2) {
			AudioSource.PlayClipAtPoint(itemAudioClip, new Vector3(1.0f, 1.0f, 1.0f));	
		}
		else {
			Handheld.Vibrate();
		}
		obj.SetActive(false);
		getEff.SetActive(false);
		getEff.SetActive(true);


		// Clamped to initLife_: with 550 life and getEnergy_ of 100, the sum 650 becomes 600.
		curLife_ += getEnergy_;
		if(curLife_ > initLife_) {
			curLife_ = initLife_;
		}

		cp.GetComponent<UIStage>().SetEnergyNew(curLife_);
		score_ += getEnergyScore_;
		cp.GetComponent<UIStage>().SetScore(score_);

	}


	public int score_;
	public GameObject getEff;

	private void GetPoint(GameObject obj) {
		
		if(PlayerPrefs.GetInt("AudioState") != 2) {
			AudioSource.PlayClipAtPoint(itemAudioClip, new Vector3(1.0f, 1.0f, 1.0f));	
		}
		else {
			Handheld.Vibrate();
		}
		// Star pickups only add score; they show no effect and change no other stat.
		obj.SetActive(false);

		score_ += getStarScore_;
		cp.GetComponent<UIStage>().SetScore(score_);
		
	}

	private void KillShip(GameObject obj) {
		score_ += 100;
		cp.GetComponent<UIStage>().SetScore(score_);
		
	}

}
