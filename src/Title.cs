/*
 * Counts fixed-step ticks and loads Menu once the count passes 60.
 */
using UnityEngine;

public class Title : MonoBehaviour {

	private int frame;

	void Start ()
	{
		frame = 0;
	}
	
	void Update ()
	{
	
	}

	void FixedUpdate()
	{
		frame++;
		if(frame>60)
		Application.LoadLevel("Menu");
			}
}
