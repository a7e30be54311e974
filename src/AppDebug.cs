using UnityEngine;

public class AppDebug : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Pressing C wipes all saved user data.
        if (Input.GetKeyDown(KeyCode.C))
        {
            UserData.Clear();
        }
	}
}
