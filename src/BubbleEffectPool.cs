using UnityEngine;

public class BubbleEffectPool : ObjectPool {
	public BubbleEffectPool(BubbleEffect template, int capacity) : base(template.gameObject, capacity) { }

	public BubbleEffect GetOne() {
		// Returns the BubbleEffect component of a pooled, still inactive clone.
		BubbleEffect textEffect = ((GameObject) base.GetOne()).GetComponent<BubbleEffect>(); 
		return textEffect;
	}
}
