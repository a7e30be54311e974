/*
 * Typed pool of PerfectStar clones that returns the PerfectStar component of a pooled GameObject.
 */
using UnityEngine;

public class PerfectStarPool : ObjectPool{

	public PerfectStarPool(PerfectStar template, int capacity) : base(template.gameObject, capacity) { }

	public PerfectStar GetOne() {
		return ((GameObject) base.GetOne()).GetComponent<PerfectStar>();
	}
}
