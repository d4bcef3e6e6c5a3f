/*
 * Replays every particle system on this object and its children at random intervals of 0 to 5
 * seconds, forever.
 */
using UnityEngine;
using System.Collections;

public class RepeatEffect : MonoBehaviour
{
	void Start () {
		StartCoroutine(playParticleEffect());

		// Start stops and clears all particles right after launching the loop. The loop waits
		// before its first play, so nothing shows until the first random delay ends.
		if(gameObject.GetComponent<ParticleSystem>() || gameObject.GetComponentInChildren<ParticleSystem>()) {
			ParticleSystem[] particles = gameObject.GetComponents<ParticleSystem>();
			foreach(ParticleSystem p in particles) {
				p.Stop(true);
				p.Clear(true);
			}
			
			ParticleSystem[] childParticle = gameObject.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem p in childParticle) {
				p.Stop(true);
				p.Clear(true);
			}
		}
	}
	
	IEnumerator playParticleEffect() {
		while(true) {
			
			yield return new WaitForSeconds(Random.Range(0f, 5f));
			
			gameObject.SetActive(true);
			
			
			if(gameObject.GetComponent<ParticleSystem>() || gameObject.GetComponentInChildren<ParticleSystem>()) {
				ParticleSystem[] particles = gameObject.GetComponents<ParticleSystem>();
				foreach(ParticleSystem p in particles) {
					// Calling Stop and Clear before Play restarts each system from empty instead
					// of adding to one that is still running.
					p.Stop(true);
					p.Clear(true);
					p.Play(true);
				}
				
				ParticleSystem[] childParticle = gameObject.GetComponentsInChildren<ParticleSystem>();
				foreach(ParticleSystem p in childParticle) {
					p.Stop(true);
					p.Clear(true);
					p.Play(true);
				}
			}
			
		}
	}


}
