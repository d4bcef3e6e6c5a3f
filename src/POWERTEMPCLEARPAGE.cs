/*
 * Button handlers for a clear screen. They switch the shared sprite between pushed and normal
 * looks, zero the saved score before loading the next stage, return to the menu, or open a social
 * network page in the browser.
 */
using UnityEngine;

public class POWERTEMPCLEARPAGE : MonoBehaviour {
	
	public UISprite sprite;

	// Use this for initialization
	void Start () {
		sprite.spriteName = "button_pushed";
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ShareGame()
    {
        sprite.spriteName = "button_pushed";
    }

    public void NewGame()
    {
        sprite.spriteName = "button";
		PlayerPrefs.SetInt("Player Score",0);
		Application.LoadLevel("1to2Bridge");
    }
	   public void QUIT()
    {
        sprite.spriteName = "button";
		Application.LoadLevel("Menu");
    }
	
	public void FaceBook(){
		Application.OpenURL("https://www.facebook.com/");
	}
	
	public void Twitter(){
		Application.OpenURL("https://twitter.com/");
	}
}
