/*
 * Tints one shop entry's background sprite with the colour it is given.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {

	public UISprite bgSprite;

	public void SetThemeColor(Color color) {
		bgSprite.color = color;
	}
}
