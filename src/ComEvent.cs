using UnityEngine;

public class ComEvent : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    // Yes or No
    public void YesBtn()
    {
        Application.LoadLevel("Menu");
    }

    public void noBtn() { 

    }
}
