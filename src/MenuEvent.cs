/*
 * Main menu buttons: it starts a Flurry session on load, resets the saved score and audio state
 * before play, opens the option scene, and swaps between the menu and how-to-play panels.
 */
using UnityEngine;

public class MenuEvent : MonoBehaviour
{
    public UILabel TextLabel;
    public GameObject Option;
    public GameObject Play;
    public GameObject Back;
    public GameObject HowToPlayPanel;
    public GameObject MenuPanel;
    private string FLURRY_API = "YOUR_FLURRY_API_KEY";

    // Use this for initialization
    void Start()
    {
        FlurryAgent.Instance.onStartSession(FLURRY_API);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PlayBtn() {
        PlayerPrefs.SetInt("Player Score", 0);
        PlayerPrefs.SetInt("AudioState", 0);
        // Play goes through the 1to2Bridge scene rather than straight to a stage.
        Application.LoadLevel("1to2Bridge");
    }

    public void OptionBtn() {
        Application.LoadLevel("Option");
    }

    public void HowToPlayBtn() {
        MenuPanel.SetActive(false);
        HowToPlayPanel.SetActive(true);
    }

    public void BackBtn() {
        HowToPlayPanel.SetActive(false);
        MenuPanel.SetActive(true);
    }
}
