/*
 * Typed pool of PerfectEffect clones that returns the PerfectEffect component of a pooled
 * GameObject.
 */
using UnityEngine;

public class PerfectEffectPool : ObjectPool{

	public PerfectEffectPool(PerfectEffect template, int capacity) : base(template.gameObject, capacity) { }

	public PerfectEffect GetOne() {
		return ((GameObject) base.GetOne()).GetComponent<PerfectEffect>();
	}
}
