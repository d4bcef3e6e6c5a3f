/*
 * Draws a texture in the immediate-mode GUI at this object's position. Its size is the stored
 * width and height times the local scale, and it shows a sub-rectangle given in texture pixels.
 */
using UnityEngine;

public class LogoSub : MonoBehaviour
{
    public Texture _texture;
    public Rect _screen = new Rect();
    public Rect _uv = new Rect();

    public void texture(Texture t){  _texture = t;  }

    public void width(float v){ _screen.width = v;  }

    public void height(float v){ _screen.height = v;  }

    /// <summary>
    /// Needs _texture set first; it converts pixels to 0..1 UVs, so 128,64,256,128 on a 512x256
    /// texture becomes 0.25,0.25,0.5,0.5.
    /// </summary>
    public void uv(Rect v)
    {
        v.x /= _texture.width;
        v.y /= _texture.height;
        v.width /= _texture.width;
        v.height /= _texture.height;
        _uv = v;
    }

    void OnGUI() 
    {
        if (_texture == null) {
            return;
        }

        _screen.x = transform.position.x;
        _screen.y = transform.position.y;
        float tempWidth = _screen.width;
        float tempHeight = _screen.height;
        _screen.width *= transform.localScale.x;
        _screen.height *= transform.localScale.y;
        
        Graphics.DrawTexture(_screen,       _texture, _uv, 0, 0, 0, 0); 
        // Restoring the unscaled size keeps the scale from compounding across OnGUI calls.
        _screen.width = tempWidth;
        _screen.height = tempHeight;
    }
}
