/*
 * Holds only Transform arrays assigned in the inspector, grouped by prefix; it has no logic of its
 * own, so the code that reads them defines what they mean.
 */
using UnityEngine;

public class TrackInformation : MonoBehaviour {

	public Transform[] P0C;
	public Transform[] P0L;
	public Transform[] P0R;
	
	public Transform[] P1C;
	public Transform[] P1L;
	public Transform[] P1R;
	
	public Transform[] P2RL;
	public Transform[] P2LR;

	public Transform[] P3RL;
	public Transform[] P3LR;
	
	public Transform[] P4C;
	public Transform[] P4L;
	public Transform[] P4R;
	
	public Transform[] P5C;
	public Transform[] P5L;
	public Transform[] P5R;
	
}
