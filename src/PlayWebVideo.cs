/*
 * On its first Update it starts one coroutine that destroys the GUITexture, fades the goal label
 * in, holds it, fades it out and then loads nextSceneName.
 */
using UnityEngine;
using System.Collections;

public class PlayWebVideo : MonoBehaviour
{

	public string goalText;
	public string nextSceneName;
	public GUITexture gui;
	public UILabel goal;

	bool bvEnd;


	// Use this for initialization
	void Start ()
	{
	}

	public void StopVideo()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if( !bvEnd)
		{
			// Setting the flag first keeps later frames from starting the coroutine again.
			bvEnd = true;
			StartCoroutine( cFadeNextScene() );
		}
	}

	IEnumerator cFadeNextScene()
	{	
		Destroy( gui );
		TweenAlpha ta = goal.gameObject.AddComponent<TweenAlpha>();
		ta.from = 0.0f;
		ta.to = 1.0f;
		ta.duration = 0.5f;
		// The 2-second wait covers the 0.5 s fade-in plus 1.5 s fully shown.
		yield return new WaitForSeconds(2.0f);

		TweenAlpha ta2 = goal.gameObject.AddComponent<TweenAlpha>();
		ta2.from = 1.0f;
		ta2.to = 0.0f;
		ta2.duration = 0.5f;

		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(nextSceneName);
	}
}
