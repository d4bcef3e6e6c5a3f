// Stand-in for NGUI (UI widgets, tweens and Localization): widgets hold what the scripts set,
// tweens run from `from` to `to` on their own object, and the languages come from the Localization file.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UIPanel : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
}

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;

    /// <summary>Held to 0..1.</summary>
    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// Runs a factor from 0 to 1 over duration in real time (time scale ignored, as NGUI does by default).
/// Once: stops at 1 and sends callWhenFinished to eventReceiver. PingPong: goes back and forth.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float mFactor;
    float mDirection = 1f;

    void Update()
    {
        mFactor += mDirection * (duration > 0f ? Time.unscaledDeltaTime / duration : 1f);
        if (style == Style.Loop && mFactor > 1f) mFactor -= Mathf.FloorToInt(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDirection = -mDirection;
        }
        if (style == Style.Once && mFactor >= 1f)
        {
            OnUpdate(1f);
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            return;
        }
        OnUpdate(mFactor);
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = from + (to - from) * factor;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localRotation = Quaternion.Euler(from + (to - from) * factor);
    }
}

/// <summary>The languages are the header of Resources/Localization (after its KEY column).</summary>
public static class Localization
{
    static string[] mLanguages;
    static string mLanguage;

    public static string[] knownLanguages
    {
        get
        {
            if (mLanguages == null)
            {
                TextAsset asset = Resources.Load<TextAsset>("Localization");
                string header = asset == null ? "KEY" : asset.text.Split('\n')[0].Trim();
                string[] columns = header.Split(',');
                mLanguages = new string[columns.Length - 1];
                System.Array.Copy(columns, 1, mLanguages, 0, mLanguages.Length);
            }
            return mLanguages;
        }
    }

    public static string language
    {
        get { return mLanguage ?? (knownLanguages.Length > 0 ? knownLanguages[0] : null); }
        set { mLanguage = value; }
    }
}
