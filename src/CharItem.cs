using UnityEngine;

public class CharItem : MonoBehaviour {

	public RoleScrollView roleScrollView;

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
	/// A click hands this character to the scroll view, which buys or selects it.
	/// </summary>
	public void OnClickItem () {
		roleScrollView.OnSelectChar(this);
	}
}
