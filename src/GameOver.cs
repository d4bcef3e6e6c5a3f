/*
 * Game-over screen buttons: each one resets the saved score to zero and then loads a scene, either
 * the menu or a stage chosen from the saved last-played value.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{
    public GameObject BG;

    // Use this for initialization
    void Start()
    {
    }
	
    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate() {       
    }

	public void NewGame() {
        PlayerPrefs.SetInt("Player Score", 0);
        PlayerPrefs.SetInt("AudioState", 0);
        Application.LoadLevel("Menu");
	}

    public void Continue() {
        PlayerPrefs.SetInt("Player Score", 0);
        // A saved 1 loads Stage02, 2 loads Stage01 and 3 loads Stage03; any other value, including
        // an unset 0, loads nothing.
        int lastPlay = PlayerPrefs.GetInt("lastestPlay");
        if(lastPlay == 1) {
            Application.LoadLevel("Stage02");
        } else if(lastPlay == 2) {
            Application.LoadLevel("Stage01");
        } else if(lastPlay == 3) {
            Application.LoadLevel("Stage03");
        }
    }
}
