/*
 * List entry for the random-theme choice: it toggles a selection marker, tints its background and
 * forwards clicks to the theme scroll view.
 */
using UnityEngine;

public class RandomThemeItem : MonoBehaviour {
    
	public ThemeScrollView themeScrollView;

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

	public void OnClickItem() {
		themeScrollView.OnSelectRandom();
	}
}
