using UnityEngine;

/// <summary>
/// Cube对象缓存，继承自ObjectPool
/// </summary>
public class CubeObjPool : ObjectPool {

	/// <summary>
	/// 创建缓存实例
	/// </summary>
	/// <param name="template">Template.</param>
	/// <param name="capacity">Capacity.</param>
	public CubeObjPool(CubeObj template, int capacity) : base(template.gameObject, capacity) { }


	/// <summary>
	/// 从缓存池中获取对象，此为强制类型
	/// </summary>
	/// <returns>The one.</returns>
	public CubeObj GetOne() {
		// The caller gets the CubeObj component; the object is still inactive and the caller must
		// activate it.
		return ((GameObject) base.GetOne()).GetComponent<CubeObj>();
	}
}
