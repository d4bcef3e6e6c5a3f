/*
 * Stage-select handlers: each button loads a fixed scene by name, and BackBtn returns to Menu.
 */
using UnityEngine;

public class StageEvent : MonoBehaviour {

	public GameObject Btn1;

	void Start ()
	{
	}

	void Update ()
	{

	}

	public void EleBtn()
	{
		Application.LoadLevel("0to1Bridge");
	}

	public void DownBtn()
	{
		Application.LoadLevel("1to2Bridge");
	}

	public void PilotBtn()
	{
		Application.LoadLevel("2to3Bridge");
	}

	public void BackBtn()
	{
		Application.LoadLevel("Menu");
	}
}
