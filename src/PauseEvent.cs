/*
 * Moves Btn1 sideways at start according to the exact screen width in pixels; any other width
 * keeps its scene position.
 */
using UnityEngine;

public class PauseEvent : MonoBehaviour {

	public GameObject Btn1;

	void Start ()
	{
		if(Screen.width == 1024 || Screen.width ==2048 || Screen.width == 988)
		{
			Btn1.transform.localPosition = new Vector3(0,0,0);
		}
		else if(Screen.width == 1136)
		{
			// For example, a width of 1136 puts it at x = -80.
			Btn1.transform.localPosition = new Vector3(-80,0,0);
		}
		else if(Screen.width == 960)
		{
			Btn1.transform.localPosition = new Vector3(-30,0,0);
		}
	}

	void Update ()
	{
		
	}

	public void OptionBtn()
	{
		
	}

	public void ResumeBtn()
	{
		
	}

	public void MenuBtn()
	{
		
	}
}
