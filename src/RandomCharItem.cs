/*
 * List entry for the random-character choice: it toggles a selection marker, tints its background
 * and forwards clicks to the role scroll view.
 */
using UnityEngine;

public class RandomCharItem : MonoBehaviour {

	public RoleScrollView roleScrollView;

	public GameObject selected;

	public UISprite bgSprite;
	void Start () {

	}

	void Update () {

	}
    
	public void ShowSelected () {
		selected.SetActive(true);
	}

	public void HideSelected () {
		selected.SetActive(false);
	}

	public void SetThemeColor(Color color) {
		bgSprite.color = color;
	}

	public void OnClickItem () {
		roleScrollView.OnSelectRandom();
	}
}
