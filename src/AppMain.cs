using UnityEngine;

/// <summary>
/// Starts the game from the scene: notes the time of this start and opens the loading window.
/// </summary>
public class AppMain : MonoBehaviour
{
    public static AppMain Instance = null;

    // Seconds from Constance.GetCurrentTime(); UserData.IsSameToday compares it to the last login.
    public double LoginTime;

    void Awake()
    {
        Instance = this;
        LoginTime = Constance.GetCurrentTime();
    }

    void Start()
    {
        LoadingWindow.Show();
    }
}
