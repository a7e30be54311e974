/*
 * Shows one of three visual states for a bonus entry by toggling three child objects and tinting
 * the day label with a matching shared colour.
 */
using UnityEngine;

public class BonusItem : MonoBehaviour 
{
    /// <summary>
    /// Colours are written as 0–255 channel values divided by 255, because Unity Color channels run
    /// from 0 to 1.
    /// </summary>
    public static readonly Color alreadyColor = new Color(181f / 255, 181f / 255, 181f / 255);
    public static readonly Color normalColor = new Color(255f / 255, 197f / 255, 89f / 255);
    public static readonly Color cannotColor = new Color(136f / 255, 204f / 255, 201f / 255);

    public GameObject already;
    public GameObject normal;
    public GameObject cannot;

    public UILabel dayLabel;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void SetState(BonusState state)
    {
        // Each case activates exactly one of the three objects and deactivates the other two; a
        // state outside these cases leaves the objects and the label as they were.
        switch (state)
        {
            case BonusState.Already:
                already.SetActive(true);
                normal.SetActive(false);
                cannot.SetActive(false);
                dayLabel.color = alreadyColor;
                break;
            case BonusState.Normal:
                already.SetActive(false);
                normal.SetActive(true);
                cannot.SetActive(false);
                dayLabel.color = normalColor;
                break;
            case BonusState.Cannot:
                already.SetActive(false);
                normal.SetActive(false);
                cannot.SetActive(true);
                dayLabel.color = cannotColor;
                break;
        }
    }
}
