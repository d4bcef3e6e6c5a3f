/*
 * Loading screen before stage one: a progress bar fills by a fixed amount each physics step while
 * a model spins. Once the bar is full, the saved state is set to 0 and a play button appears that
 * loads Stage01Intro.
 */
using UnityEngine;

public class Logo0to1 : MonoBehaviour
{
    public UIProgressBar bar;
    public GameObject Kein;
    public GameObject Btn;
    public GameObject BG;
    public UILabel TextLabel;
    public UILabel ProgressLabel;

    int ang;

    // Use this for initialization
    void Start()
    {
        bar.value = 0;
        ProgressLabel.text = "0 %";
        ang = 180;
        Btn.SetActive(false);

        // Only these screen widths move the model; any other width keeps its scene position.
        if (Screen.width == 1024 || Screen.width == 2048 || Screen.width == 988) {
            Kein.transform.localPosition = new Vector3(-220f,-285f,0f);
        } else if(Screen.width == 1136) {
            Kein.transform.localPosition = new Vector3(-300f,-285f,0f);
        } else if(Screen.width == 960) {
            Kein.transform.localPosition = new Vector3(-250f,-285f,0f);
        }

        Rect pixelInset;
        pixelInset = new Rect();
        pixelInset.x = 0;
        pixelInset.y = 0;
        pixelInset.width = Screen.width;
        pixelInset.height = Screen.height;
        BG.GetComponent<GUITexture>().pixelInset = pixelInset;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate() {
        // Adding 0.005 per step fills the bar in 200 fixed steps.
        bar.value += 0.005f;    

        // The cast truncates, so 0.257 shows as 25 %.
        int percent = (int)(bar.value * 100);
        ProgressLabel.text = percent + " %"; 

        // Once the bar is full, this branch runs on every later step, rewriting the state and
        // re-showing the button.
        if (bar.value >= 1.0f) {
            ProgressLabel.text = "100 %"; 
            PlayerPrefs.SetInt("CurState", 0);
            Btn.SetActive(true);
        }

        // The angle starts at 180 and steps by 2; after 360 the next step gives 362, which wraps
        // to 0.
        ang += 2;
        if (ang > 360) {
            ang = 0;
        }

        Kein.transform.localRotation = Quaternion.Euler(0, ang, 0);
    }

    public void PlayBtn() {     
        Btn.SetActive(false);
        Application.LoadLevel("Stage01Intro");
    }
}
