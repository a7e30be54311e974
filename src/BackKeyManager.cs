using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Android back key (Escape) runs the handler of the window on top; a window registers its
/// handler in OnShow and removes it in OnClose, which gives the key back to the window under it.
/// </summary>
public class BackKeyManager : MonoBehaviour
{
    static List<uiTools.Callback> handlers = new List<uiTools.Callback>();

    void Awake()
    {
        handlers.Clear();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && handlers.Count > 0)
        {
            handlers[handlers.Count - 1]();
        }
    }

    public static void registerBackEvent(uiTools.Callback handler)
    {
        handlers.Add(handler);
    }

    public static void unregisterBackEvent()
    {
        if (handlers.Count > 0)
        {
            handlers.RemoveAt(handlers.Count - 1);
        }
    }
}
