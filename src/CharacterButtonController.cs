/*
 * Drives a character sprite from two on-screen buttons under the mouse. Each frame it raycasts
 * from the mouse position and checks whether the hit object sits at the position of either button.
 * While the left mouse button is held on a button, that button is enlarged, the first character is
 * pinned to a fixed frame, and the character is moved along local x. When the ray hits nothing,
 * the character is pinned to frame 1. Start configures both characters' DradetraSpriteMaker
 * components first.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterButtonController : MonoBehaviour
{
    public Transform LeftButton = null;
    public Transform RightButton = null;
    public GameObject SpriteCharacter1 = null;
    public GameObject SpriteCharacter2 = null;
    public RaycastHit touched;
    float SaveButtonSize;
    public virtual void Start ()
    {
        // Speed 0 makes the sprite maker cancel its frame timer, so this character shows only
        // frames set through aniFrame.
        SpriteCharacter1.GetComponent<DradetraSpriteMaker>().aniSpeed = 0;
        // Type 2 loops through the frames, and speed 1 advances one frame per second.
        SpriteCharacter2.GetComponent<DradetraSpriteMaker>().aniType = 2;
        SpriteCharacter2.GetComponent<DradetraSpriteMaker>().aniSpeed = 1;
        // LeftButton's x scale is the base size for both buttons and for their x and z axes.
        SaveButtonSize = LeftButton.transform.localScale.x;
    }
    public virtual void Update ()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out touched))
        {
            // A hit counts as the button when the two positions are exactly equal, not when the
            // colliders are the same.
            if (touched.transform.position == LeftButton.transform.position && Input.GetMouseButton(0))
            {
                // Held size is 130% of the base, for example 2 becomes 2.6; y stays 1.
                LeftButton.transform.localScale = new Vector3(SaveButtonSize + SaveButtonSize * 0.3f, 1, SaveButtonSize + SaveButtonSize * 0.3f);
                // The sprite maker shows column aniFrame - 1, so 3 shows the third column. The
                // check skips reassigning a value that is already set.
                if (SpriteCharacter1.GetComponent<DradetraSpriteMaker>().aniFrame != 3)
                    SpriteCharacter1.GetComponent<DradetraSpriteMaker>().aniFrame = 3;
                // Moves 0.1 units along local x every frame while the button is held, so speed
                // depends on frame rate.
                SpriteCharacter1.transform.Translate(0.1f, 0, 0);
            }
            else
                LeftButton.transform.localScale = new Vector3(SaveButtonSize, 1, SaveButtonSize);

            if (touched.transform.position == RightButton.transform.position && Input.GetMouseButton(0))
            {
                RightButton.transform.localScale = new Vector3(SaveButtonSize + SaveButtonSize * 0.3f, 1, SaveButtonSize + SaveButtonSize * 0.3f);
                if (SpriteCharacter1.GetComponent<DradetraSpriteMaker>().aniFrame != 4)
                    SpriteCharacter1.GetComponent<DradetraSpriteMaker>().aniFrame = 4;
                SpriteCharacter1.transform.Translate(-0.1f, 0, 0);

            }
            else
                RightButton.transform.localScale = new Vector3(SaveButtonSize, 1, SaveButtonSize);
        }
        else
        {
            // Runs only when the ray hits nothing. A hit on some other object keeps the last
            // frame.
            if (SpriteCharacter1.GetComponent<DradetraSpriteMaker>().aniFrame != 1)
                SpriteCharacter1.GetComponent<DradetraSpriteMaker>().aniFrame = 1;
        }
    }
}
