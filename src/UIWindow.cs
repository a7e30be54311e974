using UnityEngine;
using Uween;

/// <summary>
/// Base of the windows that uiRoot opens: OnShow after it is shown, OnClose before it is removed.
/// </summary>
public class UIWindow : MonoBehaviour
{
    public virtual void OnShow()
    {
    }

    public virtual void OnClose()
    {
    }

    /// <summary>
    /// Entrance animation: the window grows from 80% to full size over `time`, then callback runs.
    /// </summary>
    public void EnterAnim(uiTools.Callback callback = null, float time = 0.2f)
    {
        transform.localScale = Vector3.one * 0.8f;
        TweenSXYZ.Add(gameObject, time, Vector3.one).EaseOutBack().Then(() => {
            if (callback != null)
            {
                callback();
            }
        });
    }
}
