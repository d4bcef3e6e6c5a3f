/*
 * Language picker entry: each item works out its own position among its siblings and highlights
 * itself if that position matches the saved choice. On click it saves the choice, applies it to
 * Localization and repaints every sibling label.
 */
using UnityEngine;

public class ItemClick : MonoBehaviour
{
    int index;
    public UILabel uiLabel;
    UILabel uiLabelTmp;

    int localization_;
    int localizationPos_;
    /// <summary>
    /// Maps a list position to an index into Localization.knownLanguages; stored positions are
    /// one-based, so they must run from 1 to 18.
    /// </summary>
    int[] lanPos = new int[18];

    // Use this for initialization
    void Start()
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

        index = 0;
        localization_ = PlayerPrefs.GetInt("Localization");
        localizationPos_ = PlayerPrefs.GetInt("LocalizationPos");
        Debug.Log("localizationPos_="+localizationPos_);

        // Zero means nothing has been saved yet, so it falls back to position 3, which is
        // lanPos[2] and therefore knownLanguages[0].
        if (localizationPos_ == 0) {
            localizationPos_ = 3;
        }

        Localization.language = Localization.knownLanguages[lanPos[localizationPos_-1]];

        // Counts the siblings that come before this one, so the third child gets index 2.
        foreach (Transform child in transform.parent) {
            if(child == transform)
                break;

            index++;
        }

        if (index == localizationPos_-1) {
                uiLabel.color = new Color(1, 1, 1);
            } else {
                uiLabel.color = new Color(0.8f, 0.8f, 0.8f);
            }
    }

    private void setLanguage(int pos)
    {
        PlayerPrefs.SetInt("Localization", lanPos[pos]);
        // Stored one higher than the index so that 0 can still mean unset.
        PlayerPrefs.SetInt("LocalizationPos", pos+1);
        Localization.language = Localization.knownLanguages[lanPos[pos]];
    }

    void OnClick()
    {
        setLanguage(index);
        foreach (Transform child in transform.parent) {
            uiLabelTmp = child.FindChild("Label").GetComponent<UILabel>();
            Debug.Log(uiLabelTmp.text);
            uiLabelTmp.color = new Color(0.8f,0.8f,0.8f);
        }

        uiLabel.color = new Color(1,1,1);
        
        Debug.Log(index + "번 째 아이템 클릭됨");
    }


}
