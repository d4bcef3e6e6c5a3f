/*
 * Animates a sprite-sheet texture laid out as a grid, with frames along x and animations along y.
 * It scales the material texture to one cell and moves the offset to pick a cell. PlayAnimation
 * runs on a repeating timer to advance the frame according to aniType. Each Update picks the row
 * from currentAni, restarts the timer when aniSpeed or currentAni changes, and writes the column
 * offset. A nonzero aniFrame stops the timer and holds that frame.
 */
using System;
using UnityEngine;

[Serializable]
public class DradetraSpriteMaker : MonoBehaviour
{
    public float numOfTotalFrames = 1;
    public float numOfTotalAnimation = 1;
    /// <summary>
    /// Row index counted from the top of the sheet, valid from 1 to 6.
    /// </summary>
    public int currentAni = 1;
    public float aniSpeed = 0.1f;
    /// <summary>
    /// 1 plays once and holds the last frame, 2 loops, and 3 ping-pongs.
    /// </summary>
    public int aniType = 1;
    /// <summary>
    /// 0 lets the timer animate. Any other value N holds column N - 1.
    /// </summary>
    public int aniFrame = 0;
    public bool aniRewind = false;
    float tilesizex;
    float tilesizey;
    int currentframe;
    /// <summary>
    /// Last speed the timer was started with. Update compares it against aniSpeed to detect
    /// changes.
    /// </summary>
    float newSpeed;
    int newAniNum;
    bool pingpong = true;

    public virtual void Start ()
    {
        currentframe = 0;
        // With 4 frames, each cell is 0.25 wide.
        tilesizex = 1 / numOfTotalFrames;
        tilesizey = 1 / numOfTotalAnimation;
        renderer.material.mainTextureScale = new Vector2(tilesizex, tilesizey);
        // Texture v grows upward, so the top row starts at tilesizey * (count - 1), for example
        // 0.75 with 4 rows.
        renderer.material.mainTextureOffset = new Vector2(0, tilesizey * (numOfTotalAnimation - 1));
        newSpeed = aniSpeed;
        newAniNum = currentAni;
        InvokeRepeating("PlayAnimation", aniSpeed, aniSpeed);
    }
    public virtual void Update ()
    {
        if (aniFrame == 0)
        {
            // Rows 1 to 5 are counted down from the top, and 6 is the bottom row. Other values
            // leave the row unchanged.
            switch (currentAni)
            {
            case 1:
                {
                    Vector2 offset = renderer.material.mainTextureOffset;
                    offset.y = tilesizey * (numOfTotalAnimation - 1);
                    renderer.material.mainTextureOffset = offset;
                }
                break;
            case 2:
                {
                    Vector2 offset = renderer.material.mainTextureOffset;
                    offset.y = tilesizey * (numOfTotalAnimation - 2);
                    renderer.material.mainTextureOffset = offset;
                }
                break;
            case 3:
                {
                    Vector2 offset = renderer.material.mainTextureOffset;
                    offset.y = tilesizey * (numOfTotalAnimation - 3);
                    renderer.material.mainTextureOffset = offset;
                }
                break;
            case 4:
                {
                    Vector2 offset = renderer.material.mainTextureOffset;
                    offset.y = tilesizey * (numOfTotalAnimation - 4);
                    renderer.material.mainTextureOffset = offset;
                }
                break;
            case 5:
                {
                    Vector2 offset = renderer.material.mainTextureOffset;
                    offset.y = tilesizey * (numOfTotalAnimation - 5);
                    renderer.material.mainTextureOffset = offset;
                }
                break;
            case 6:
                {
                    Vector2 offset = renderer.material.mainTextureOffset;
                    offset.y = 0;
                    renderer.material.mainTextureOffset = offset;
                }
                break;
            }
            if (aniSpeed != newSpeed)
            {
                // Cancelling without restarting freezes the current frame.
                if (aniSpeed == 0)
                    CancelInvoke();
                else
                {
                    CancelInvoke();
                    currentframe = 0;
                    InvokeRepeating("PlayAnimation", aniSpeed, aniSpeed);
                }
                newSpeed = aniSpeed;
            }
            if (currentAni != newAniNum)
            {
                CancelInvoke();
                currentframe = 0;
                InvokeRepeating("PlayAnimation", aniSpeed, aniSpeed);
                newAniNum = currentAni;
            }
        }
        else
        {
            CancelInvoke();
            // Zeroing the stored speed means that when aniFrame goes back to 0 with a nonzero
            // aniSpeed, the speed check restarts the timer.
            newSpeed = 0;
            currentframe = aniFrame - 1;
        }
        {
            // Runs every frame in both modes, so a held aniFrame appears right away.
            Vector2 offset = renderer.material.mainTextureOffset;
            offset.x = tilesizex * currentframe;
            renderer.material.mainTextureOffset = offset;
        }
    }
    public virtual void PlayAnimation ()
    {
        // Steps back one frame per tick until frame 0, then clears the flag so normal playback
        // resumes.
        if (aniRewind)
        {
            if (currentframe > 0)
                currentframe--;
            if (currentframe == 0)
                aniRewind = false;
        }
        else
        {
            switch (aniType)
            {
            case 1:
                if (currentframe < numOfTotalFrames - 1)
                    currentframe++;
                // Guard that pulls an index equal to the frame count back to the last frame.
                if (currentframe == numOfTotalFrames)
                    currentframe = (int)(numOfTotalFrames - 1);
                break;
            case 2:
                currentframe++;
                // Wraps to 0 after the last frame: with 3 frames, the sequence is 0, 1, 2, 0.
                if (currentframe >= numOfTotalFrames)
                    currentframe = 0;
                break;
            case 3:
                if (pingpong)
                    currentframe++;
                else
                    currentframe--;
                // With 4 frames, the sequence is 0, 1, 2, 3, 2, 1, 0, 1. The flag flips at each
                // end after clamping.
                currentframe = Mathf.Clamp(currentframe, 0, (int)numOfTotalFrames - 1);
                if (currentframe == 0)
                    pingpong = true;
                if (currentframe == numOfTotalFrames - 1)
                    pingpong = false;
                break;
            }
        }
        Vector2 offset = renderer.material.mainTextureOffset;
        offset.x = tilesizex * currentframe;
        renderer.material.mainTextureOffset = offset;
    }
}
