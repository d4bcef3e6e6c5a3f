/*
 * Picks the background sprite for the saved language. The saved one-based position goes through
 * the same 18-entry table that the language list uses, and that table value plus one names a
 * sprite under Resources.
 */
using UnityEngine;

public class MySpriteRenderer : MonoBehaviour
{
    public SpriteRenderer spr;
    public bool restretch = false;
    int[] lanPos = new int[18];

    public void Start()
    {
        lanPos[0] = 16;//en
        lanPos[1] = 3;//de
        lanPos[2] = 0;//ko
        lanPos[3] = 0;//kr
        lanPos[4] = 4;//fr
        lanPos[5] = 1;//es
        lanPos[6] = 7;//it
        lanPos[7] = 6;//iw
        lanPos[8] = 8;//ja 
        lanPos[9] = 2;//pt
        lanPos[10] = 9;//ru 
        lanPos[11] = 15;//zh
        lanPos[12] = 12;//da
        lanPos[13] = 13;//fi
        lanPos[14] = 14;//no
        lanPos[15] = 5;//pl
        lanPos[16] = 10;//sv
        lanPos[17] = 11;//tr
        
        spr = GetComponent<SpriteRenderer>();
        int localizationPos_ = PlayerPrefs.GetInt("LocalizationPos");
        // An unset position is saved as 3 and the language is set to knownLanguages[0], which is
        // also where lanPos[2] points.
        if (localizationPos_ == 0) { 
            PlayerPrefs.SetInt("LocalizationPos", 3);
            Localization.language = Localization.knownLanguages[0];
            localizationPos_ = 3;
        }

        string spriteName;
        int pos;
        // The number is zero-padded to two digits: table value 3 gives pos 4 and LS04, while 16
        // gives LS17.
        pos = lanPos[localizationPos_-1]+1;
        if (pos < 10) {
            spriteName = "BG/NewBG/LS0"+pos;
        } else {
            spriteName = "BG/NewBG/LS"+pos;
        }
        Debug.Log("name="+spriteName);

        spr.sprite = Resources.Load<Sprite>(spriteName);
    }

    void Update()
    {
        // Setting restretch from outside reruns Start once on the next frame.
        if (restretch) {
            restretch = false;
            Start();
        }
    }

}
