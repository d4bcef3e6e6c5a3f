using UnityEngine;

public class StretchGuiTexture : MonoBehaviour
{
    //Pixel Inset value of this GUITexture before stretching, read by the first Start; a restretch scales it again.
    Rect thisPixelInset;
    GUITexture thisTexture;

    public float xScale;
    public float yScale;

    public bool stretchWidth;
    public bool ignoreYCenterAlign;

    public bool restretch = false;

    public void Start()
    {
        if (thisTexture == null)
        {
            thisTexture = GetComponent<GUITexture>();
            thisPixelInset = thisTexture.pixelInset;
        }

        //execute scaling.
        if (stretchWidth)
        {
            //Width
            if (!ignoreYCenterAlign)
            {
                thisTexture.pixelInset = new Rect(
                    thisPixelInset.x * xScale * Screen.width,						//X
                    (Screen.height - thisPixelInset.height * xScale * Screen.width) / 2,	//Y : center align
                    thisPixelInset.width * xScale * Screen.width,						//Width
                    thisPixelInset.height * xScale * Screen.width);						//Height
            }
            else
            {
                thisTexture.pixelInset = new Rect(
                    thisPixelInset.x * xScale * Screen.width,						//X
                    thisPixelInset.y * yScale * Screen.height,						//Y : remains.
                    thisPixelInset.width * xScale * Screen.width,						//Width
                    thisPixelInset.height * xScale * Screen.width);						//Height
            }
        }
        else
        {
            //Height
            thisTexture.pixelInset = new Rect(
                thisPixelInset.x * xScale * Screen.width,							//X
                thisPixelInset.y * yScale * Screen.height,							//Y : remains.
                thisPixelInset.width * xScale * Screen.width,							//Width
                thisPixelInset.height * yScale * Screen.height);						//Height
        }
    }

    void Update()
    {
        if (restretch) {
            restretch = false;
            Start();
        }
    }
}
