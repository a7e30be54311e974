// Small working replacement for the NGUI plug-in, written from the calls in src/: widgets with
// alpha and colour, labels, sprites, panels, buttons with click delegates, and the tweeners that
// move a transform frame by frame.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    public float alpha = 1f;
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }
    public void Execute() { callback(); }
}

public class UIButton : MonoBehaviour
{
    /// <summary>Run, in order, when the button is clicked.</summary>
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

/// <summary>Moves from `from` to `to` over `duration` once played; disabling it stops it where it is.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once }

    public Vector3 from, to;
    public float duration = 1f;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    float factor;

    public void PlayForward() { enabled = true; }

    public void ResetToBeginning()
    {
        factor = 0;
        Sample(from);
    }

    void Update()
    {
        factor += (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration;
        if (factor >= 1)
        {
            factor = 1;
            enabled = false;
        }
        Sample(from + (to - from) * factor);
    }

    protected abstract void Sample(Vector3 value);
}

public class TweenPosition : UITweener
{
    protected override void Sample(Vector3 value) { transform.localPosition = value; }
}

public class TweenRotation : UITweener
{
    protected override void Sample(Vector3 value) { transform.localEulerAngles = value; }
}

public class TweenScale : UITweener
{
    protected override void Sample(Vector3 value) { transform.localScale = value; }
}
