using UnityEngine;

public class ThemeItem : MonoBehaviour {

	public ThemeScrollView themeScrollView;

	public GameObject selected;

	public GameObject locked;

	public UISprite bgSprite;

	public void SetLocked (bool isLocked) {
		locked.SetActive(isLocked);
	}

	public void SetThemeColor(Color color) {
		bgSprite.color = color;
	}

	/// <summary>
	/// A click hands this theme to the scroll view, which buys or selects it.
	/// </summary>
	public void OnClickItem() {
		themeScrollView.OnSelectTheme(this);
	}
}
