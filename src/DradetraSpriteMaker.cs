using System;

[Serializable]
public class DradetraSpriteMaker : UnityEngine.MonoBehaviour
{
    public float numOfTotalFrames = 1;
    public float numOfTotalAnimation = 1;
    public int currentAni = 1;
    public float aniSpeed = 0.1f;
    public int aniType = 1;
    public int aniFrame = 0;
    public bool aniRewind = false;
    float tilesizex;
    float tilesizey;
    int currentframe;
    float newSpeed;
    int newAniNum;
    bool pingpong = true;

    public virtual void Start ()
    {
        currentframe = 0;
        tilesizex = 1 / numOfTotalFrames;
        tilesizey = 1 / numOfTotalAnimation;
        float tempPrime;
        float tempSecond;
        int tempThird;
        float tempFourth;
        tempPrime = tilesizex;
        tempSecond = tilesizey;
        {
            UnityEngine.Vector2 tempLocalVar = this.renderer.material.mainTextureScale;
            float tempLocalVar2 = tempLocalVar.x = tempPrime;
            UnityEngine.Vector2 tempLocalVar3 = this.renderer.material.mainTextureScale = tempLocalVar;
        }
        tempThird = 0;
        {
            UnityEngine.Vector2 tempLocalVar = this.renderer.material.mainTextureScale;
            float tempLocalVar2 = tempLocalVar.y = tempSecond;
            UnityEngine.Vector2 tempLocalVar3 = this.renderer.material.mainTextureScale = tempLocalVar;
        }
        {
            UnityEngine.Vector2 tempLocalVar = this.renderer.material.mainTextureOffset;
            float tempLocalVar2 = tempLocalVar.x = tempThird;
            UnityEngine.Vector2 tempLocalVar3 = this.renderer.material.mainTextureOffset = tempLocalVar;
        }
        tempFourth = tilesizey * (numOfTotalAnimation - 1);
        {
            UnityEngine.Vector2 tempLocalVar = this.renderer.material.mainTextureOffset;
            float tempLocalVar2 = tempLocalVar.y = tempFourth;
            UnityEngine.Vector2 tempLocalVar3 = this.renderer.material.mainTextureOffset = tempLocalVar;
        }
        newSpeed = aniSpeed;
        newAniNum = currentAni;
        InvokeRepeating("PlayAnimation", aniSpeed, aniSpeed);
    }
    public virtual void Update ()
    {
        if (aniFrame == 0)
        {
            switch (currentAni)
            {
            case 1:
                float tempFifth;
                {
                    tempFifth = tilesizey * (numOfTotalAnimation - 1);
                    UnityEngine.Vector2 tempLocalVar = this.renderer.material.mainTextureOffset;
                    float tempLocalVar2 = tempLocalVar.y = tempFifth;
                    UnityEngine.Vector2 tempLocalVar3 = this.renderer.material.mainTextureOffset = tempLocalVar;
                }
                break;
            case 2:
                float tempSixth;
                {
                    tempSixth = tilesizey * (numOfTotalAnimation - 2);
                    UnityEngine.Vector2 tempLocalVar = this.renderer.material.mainTextureOffset;
                    float tempLocalVar2 = tempLocalVar.y = tempSixth;
                    UnityEngine.Vector2 tempLocalVar3 = this.renderer.material.mainTextureOffset = tempLocalVar;
                }
                break;
            case 3:
                float tempSeventh;
                {
                    tempSeventh = tilesizey * (numOfTotalAnimation - 3);
                    UnityEngine.Vector2 tempLocalVar = this.renderer.material.mainTextureOffset;
                    float tempLocalVar2 = tempLocalVar.y = tempSeventh;
                    UnityEngine.Vector2 tempLocalVar3 = this.renderer.material.mainTextureOffset = tempLocalVar;
                }
                break;
            case 4:
                float tempEighth;
                {
                    tempEighth = tilesizey * (numOfTotalAnimation - 4);
                    UnityEngine.Vector2 tempLocalVar = this.renderer.material.mainTextureOffset;
                    float tempLocalVar2 = tempLocalVar.y = tempEighth;
                    UnityEngine.Vector2 tempLocalVar3 = this.renderer.material.mainTextureOffset = tempLocalVar;
                }
                break;
            case 5:
                float tempNinth;
                {
                    tempNinth = tilesizey * (numOfTotalAnimation - 5);
                    UnityEngine.Vector2 tempLocalVar = this.renderer.material.mainTextureOffset;
                    float tempLocalVar2 = tempLocalVar.y = tempNinth;
                    UnityEngine.Vector2 tempLocalVar3 = this.renderer.material.mainTextureOffset = tempLocalVar;
                }
                break;
            case 6:
                int tempTenth;
                {
                    tempTenth = 0;
                    UnityEngine.Vector2 tempLocalVar = this.renderer.material.mainTextureOffset;
                    float tempLocalVar2 = tempLocalVar.y = tempTenth;
                    UnityEngine.Vector2 tempLocalVar3 = this.renderer.material.mainTextureOffset = tempLocalVar;
                }
                break;
            }
            if (aniSpeed != newSpeed)
            {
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
            newSpeed = 0;
            currentframe = aniFrame - 1;
        }
        float tempEleventh;
        {
            tempEleventh = tilesizex * currentframe;
            UnityEngine.Vector2 tempLocalVar = this.renderer.material.mainTextureOffset;
            float tempLocalVar2 = tempLocalVar.x = tempEleventh;
            UnityEngine.Vector2 tempLocalVar3 = this.renderer.material.mainTextureOffset = tempLocalVar;
        }
    }
    public virtual void PlayAnimation ()
    {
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
                if (!(currentframe >= numOfTotalFrames - 1))
                    currentframe++;
                if (currentframe == numOfTotalFrames)
                    currentframe = (int)(numOfTotalFrames - 1);
                break;
            case 2:
                currentframe++;
                if (!(currentframe < numOfTotalFrames))
                    currentframe = 0;
                break;
            case 3:
                if (pingpong)
                    currentframe++;
                else
                    currentframe--;
                currentframe = UnityEngine.Mathf.Clamp(currentframe, 0, (int)numOfTotalFrames - 1);
                if (currentframe == 0)
                    pingpong = true;
                if (currentframe == numOfTotalFrames - 1)
                    pingpong = false;
                break;
            }
        }
        float tempTwelfth;
        {
            tempTwelfth = tilesizex * currentframe;
            UnityEngine.Vector2 tempLocalVar = this.renderer.material.mainTextureOffset;
            float tempLocalVar2 = tempLocalVar.x = tempTwelfth;
            UnityEngine.Vector2 tempLocalVar3 = this.renderer.material.mainTextureOffset = tempLocalVar;
        }
    }
}
