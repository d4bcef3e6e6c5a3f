/*
 * Toggles a tile's fence objects: InitSetting hides all of them and SetFenceForTurning shows every
 * fence except the one at the turning index.
 */
using UnityEngine;

public class SetMapTileDetail : MonoBehaviour
{
    private const int LEFT = 0;
    private const int RIGHT = 1;

    public GameObject[] fence;


    public void InitSetting()
    {
        foreach (GameObject o in fence)
        {
            o.SetActive(false);
            
        }
    }
    public void SetFenceForTurning(int dir)
    {
        // fence[dir] is never touched here, so InitSetting must run first to leave the turning
        // side open.
        for (int i=0; i<fence.Length; i++)
        {
            if (dir != i)
                fence[i].SetActive(true);
        }
    }
}
