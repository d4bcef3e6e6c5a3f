using System;

[Serializable]
public class CharacterButtonController : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform LeftButton = null;
    public UnityEngine.Transform RightButton = null;
    public UnityEngine.GameObject SpriteCharacter1 = null;
    public UnityEngine.GameObject SpriteCharacter2 = null;
    public UnityEngine.RaycastHit touched;
    float SaveButtonSize;
    public virtual void Start ()
    {
        ((DradetraSpriteMaker)((UnityEngine.Object)SpriteCharacter1.GetComponent(typeof(DradetraSpriteMaker)) as DradetraSpriteMaker)).aniSpeed = 0;
        ((DradetraSpriteMaker)((UnityEngine.Object)SpriteCharacter2.GetComponent(typeof(DradetraSpriteMaker)) as DradetraSpriteMaker)).aniType = 2;
        ((DradetraSpriteMaker)((UnityEngine.Object)SpriteCharacter2.GetComponent(typeof(DradetraSpriteMaker)) as DradetraSpriteMaker)).aniSpeed = 1;
        SaveButtonSize = ((UnityEngine.Component)LeftButton).transform.localScale.x;
    }
    public virtual void Update ()
    {
        UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
        if (UnityEngine.Physics.Raycast(ray, out touched))
        {
            if (touched.transform.position == ((UnityEngine.Component)LeftButton).transform.position && UnityEngine.Input.GetMouseButton(0))
            {
                ((UnityEngine.Component)LeftButton).transform.localScale = new UnityEngine.Vector3(SaveButtonSize + SaveButtonSize * 0.3f, 1, SaveButtonSize + SaveButtonSize * 0.3f);
                if (((DradetraSpriteMaker)((UnityEngine.Object)SpriteCharacter1.GetComponent(typeof(DradetraSpriteMaker)) as DradetraSpriteMaker)).aniFrame != 3)
                    ((DradetraSpriteMaker)((UnityEngine.Object)SpriteCharacter1.GetComponent(typeof(DradetraSpriteMaker)) as DradetraSpriteMaker)).aniFrame = 3;
                SpriteCharacter1.transform.Translate(0.1f, 0, 0);
            }
            else
                ((UnityEngine.Component)LeftButton).transform.localScale = new UnityEngine.Vector3(SaveButtonSize, 1, SaveButtonSize);

            if (touched.transform.position == ((UnityEngine.Component)RightButton).transform.position && UnityEngine.Input.GetMouseButton(0))
            {
                ((UnityEngine.Component)RightButton).transform.localScale = new UnityEngine.Vector3(SaveButtonSize + SaveButtonSize * 0.3f, 1, SaveButtonSize + SaveButtonSize * 0.3f);
                if (((DradetraSpriteMaker)((UnityEngine.Object)SpriteCharacter1.GetComponent(typeof(DradetraSpriteMaker)) as DradetraSpriteMaker)).aniFrame != 4)
                    ((DradetraSpriteMaker)((UnityEngine.Object)SpriteCharacter1.GetComponent(typeof(DradetraSpriteMaker)) as DradetraSpriteMaker)).aniFrame = 4;
                SpriteCharacter1.transform.Translate(-0.1f, 0, 0);

            }
            else
                ((UnityEngine.Component)RightButton).transform.localScale = new UnityEngine.Vector3(SaveButtonSize, 1, SaveButtonSize);
        }
        else
        {
            if (((DradetraSpriteMaker)((UnityEngine.Object)SpriteCharacter1.GetComponent(typeof(DradetraSpriteMaker)) as DradetraSpriteMaker)).aniFrame != 1)
                ((DradetraSpriteMaker)((UnityEngine.Object)SpriteCharacter1.GetComponent(typeof(DradetraSpriteMaker)) as DradetraSpriteMaker)).aniFrame = 1;
        }
    }
}
