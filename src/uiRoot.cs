using UnityEngine;

/// <summary>
/// The UI root of the scene; windows are made from their prefabs under Resources and live under it.
/// </summary>
public class uiRoot : MonoBehaviour
{
    public static uiRoot root = null;

    // Portrait layouts keep the width at 640 UI units when set (Constance.getScreenWidth).
    public bool manualWidth = false;

    void Awake()
    {
        root = this;
    }

    /// <summary>
    /// A new instance of the named window under the root; OnShow has not run yet.
    /// </summary>
    public T createInstance<T>(string name) where T : UIWindow
    {
        GameObject go = Object.Instantiate(Resources.Load(name)) as GameObject;
        go.transform.parent = transform;
        return go.GetComponent<T>();
    }

    public T showChildWindow<T>(T window) where T : UIWindow
    {
        window.gameObject.SetActive(true);
        window.OnShow();
        return window;
    }

    public T showChildWindow<T>(string name) where T : UIWindow
    {
        return showChildWindow<T>(createInstance<T>(name));
    }

    public T showWindow<T>(string name) where T : UIWindow
    {
        return showChildWindow<T>(name);
    }

    public void closeWindow<T>(T window) where T : UIWindow
    {
        window.OnClose();
        Destroy(window.gameObject);
    }
}
