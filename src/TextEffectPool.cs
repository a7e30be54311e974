/*
 * Typed pool of TextEffect clones that returns the TextEffect component of a pooled GameObject.
 */
using UnityEngine;

public class TextEffectPool : ObjectPool {

	public TextEffectPool(TextEffect template, int capacity) : base(template.gameObject, capacity) { }

	public TextEffect GetOne() {
		return ((GameObject) base.GetOne()).GetComponent<TextEffect>();
	}
}
