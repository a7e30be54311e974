/*
 * Modal message box with OK and optional Cancel. Show creates the window, stores the message and
 * callbacks, and displays it. OnShow then wires the buttons and the back key, and OnClose
 * unregisters the back key.
 */
using DG.Tweening;
using UnityEngine;

public class DialogWindow : UIWindow
{

    public GameObject spBg;
    public UILabel labelMsg;
    public UIButton btnOk;
    public UIButton btnCancel;

    private uiTools.Callback okFunc;

    private uiTools.Callback cancelFunc;

    private string msg;

    /// <summary>
    /// Holds the most recently shown dialog; Close clears it.
    /// </summary>
    private static DialogWindow Instance = null;


    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public static DialogWindow Show(string msg, uiTools.Callback okFunc = null, uiTools.Callback cancelFunc = null)
    {
        Instance = uiRoot.root.createInstance<DialogWindow>("DialogWindow");
        Instance.msg = msg;
        Instance.okFunc = okFunc;
        Instance.cancelFunc = cancelFunc;

        uiRoot.root.showChildWindow<DialogWindow>(Instance);
        // Depth 10 draws the dialog above panels with lower depth.
        Instance.gameObject.GetComponent<UIPanel>().depth = 10;

        return Instance;
    }

    public void Close()
    {
        uiRoot.root.closeWindow<DialogWindow>(this);
        Instance = null;
    }

    public override void OnShow()
    {
        labelMsg.text = msg;
        btnOk.onClick.Add(new EventDelegate(delegate()
        {
            // The dialog closes before the callback runs, so the callback can open a new dialog
            // without this one still showing.
            Close();
            if (okFunc != null)
                okFunc();
        }));

        btnCancel.onClick.Add(new EventDelegate(delegate()
        {
            Close();
            if (cancelFunc != null)
                cancelFunc();
        }));

        // With no cancel callback, only OK remains, and it is centered at x = 0.
        if (cancelFunc == null)
        {
            btnCancel.gameObject.SetActive(false);
            btnOk.transform.setLocalPositionX(0);
        }

        // Back key closes the dialog without calling either callback.
        BackKeyManager.registerBackEvent(delegate()
        {
            Close();
        });

        EnterAnim(null);
    }



    public override void OnClose()
    {
        BackKeyManager.unregisterBackEvent();

    }
}
