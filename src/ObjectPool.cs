using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 对象缓存池，用于存储重复创建的对象，减少内存损耗
/// </summary>
public abstract class ObjectPool {

	// 模块对象，新对象由此克隆
	private GameObject template;

	// 未使用的对象缓存池
	public List<Object> unusedObjects;

	/// <summary>
	/// 创建缓存池实例
	/// </summary>
	public ObjectPool (GameObject template, int capacity) {
		// The template itself is never handed out; clones are made from it, including any extra
		// clones when the pool runs empty.
		this.template = template;

		// 初始化缓存池容量
		unusedObjects = new List<Object>(capacity);

		// 根据容量，创建克隆对象
		for (int i = 0; i < capacity; i++) {
			GameObject go = Clone(template);
			unusedObjects.Add(go);
		}
	}

	/// <summary>
	/// 克隆模板对象
	/// </summary>
	/// <returns>The clone.</returns>
	/// <param name="original">Original.</param>
	private GameObject Clone (GameObject original) {
		GameObject obj = Object.Instantiate(template, Vector3.zero, Quaternion.identity);
		obj.SetActive(false);
		obj.layer = original.layer;
		// Clones share the template's parent and layer, so they render in the same space as the
		// template.
		obj.transform.parent = original.transform.parent;
		return obj;
	}

	/// <summary>
	/// 回收对象至缓存池
	/// </summary>
	/// <param name="obj">Object.</param>
	public void RecycleObject (GameObject obj) {
		if (obj != null) {
			// A recycled object is not deactivated here; callers deactivate it first, as
			// ResetPerfectStar does.
			unusedObjects.Add(obj);
		}
	}

	/// <summary>
	/// 从缓存池中获取对象
	/// </summary>
	/// <returns>The one.</returns>
	protected Object GetOne () {
		Object obj = null;
		// 如果未使用的对象有缓存，则直接使用
		if (unusedObjects.Count > 0) {
			obj = unusedObjects[0];
			unusedObjects.RemoveAt(0);
		}
		// 如果游戏阶段需求较大，而原缓存池无法满足需求，则再次克隆一个
		else {
			// The pool grows without limit; a clone created here stays in the pool once it is
			// recycled.
			obj = Clone(template);
		}
		return obj;
	}

}
