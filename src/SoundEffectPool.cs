/*
 * Typed pool of SoundEffect clones that returns the SoundEffect component of a pooled GameObject.
 */
using UnityEngine;

public class SoundEffectPool  : ObjectPool {

	public SoundEffectPool(SoundEffect template, int capacity) : base(template.gameObject, capacity) { }

	public SoundEffect GetOne() {
		return ((GameObject) base.GetOne()).GetComponent<SoundEffect>();
	}
}
