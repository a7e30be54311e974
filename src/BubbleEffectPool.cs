/*
 * Typed pool of BubbleEffect clones that returns the BubbleEffect component of a pooled
 * GameObject.
 */
using UnityEngine;

public class BubbleEffectPool : ObjectPool {
	public BubbleEffectPool(BubbleEffect template, int capacity) : base(template.gameObject, capacity) { }

	public BubbleEffect GetOne() {
		return ((GameObject) base.GetOne()).GetComponent<BubbleEffect>();
	}
}
