/*
 * Drives the pause menu panels. It switches between the pause and option views, shows a quit
 * confirmation popup and loads the Menu scene. Time.timeScale is reset to 1 before loading because
 * the time scale persists across scene loads.
 */
using UnityEngine;

public class SetPausePage : MonoBehaviour
{
    public GUITexture bck;

    public GameObject Option;
    public GameObject OptionBack;
    public GameObject Pause;
    public GameObject PauseBack;

    public GameObject ComPop;

    public bool isLevelTwoOne;

    public GameObject parentPanel;

    public void SetOrderPanel(GameObject p)
    {
        parentPanel = p;
    }

    public GameObject GetBck()
    {
        return bck.gameObject;
    }

    public void EndPause()
    {
        // Passes this page to the object set with SetOrderPanel; DontRequireReceiver keeps the
        // call silent if that object has no EndPause method.
        parentPanel.SendMessage("EndPause", gameObject, SendMessageOptions.DontRequireReceiver);
    }

    public void GoMainMenu()
    {
        Time.timeScale = 1;
        Application.LoadLevel("Menu");
    }

    public void GoOption()
    {
        Pause.SetActive(false);
        Option.SetActive(true);
        OptionBack.SetActive(true);

        // Where the option backdrop sits depends on which level hosts the page.
        if (isLevelTwoOne == true)
            OptionBack.transform.localPosition = new Vector3(0, 2708, 0);
        else
            OptionBack.transform.localPosition = new Vector3(0, -3599, 0);
    }

    public void EndOption()
    {
        Pause.SetActive(true);
        PauseBack.transform.position = Vector3.zero;
        Option.SetActive(false);

    }

    public void Quit()
    {
        ComPop.SetActive(true);
    }

    public void ClosePop()
    {
        ComPop.SetActive(false);
    }

    public void YesPop()
    {
        ComPop.SetActive(false);

        Time.timeScale = 1;
        Application.LoadLevel("Menu");
    }
}
