/*
 * Maps string keys to GameObjects from two serialized lists that are paired by index. A table with
 * a non-empty Name finds the nearest ancestor table whose Name is empty. It writes its entries
 * into that ancestor's dictionary as "Name:key". The map is built lazily, either by the property
 * or by Awake, which also runs in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ControllerTable : MonoBehaviour
{

    public string Name;

    [SerializeField]
    public List<string> KeyList = new List<string>();

    [SerializeField]
    public List<GameObject> ValueList = new List<GameObject>();

    /// <summary>
    /// For a named table that has a root, this refers to the root's dictionary rather than to a
    /// copy.
    /// </summary>
    private Dictionary<string, GameObject> _KeyValueMap;
    public Dictionary<string, GameObject> KeyValueMap
    {
        get
        {
            // Lazy build covers access that happens before Awake has run.
            if (null == _KeyValueMap) CookTable();
            return _KeyValueMap;
            
        }
    }

    void Awake()
    {
        if (_KeyValueMap == null)
            CookTable();
    }

    public GameObject GetValue(string key)
    {
        if (KeyValueMap.ContainsKey(key))
            return KeyValueMap[key];
        return null;
    }

    public static GameObject GetObject(GameObject root, string key)
    {
        ControllerTable table = root.GetComponent<ControllerTable>();
        // Without a table, falls back to a direct-child lookup by name.
        if (null == table)
            return root.transform.FindChild(key).gameObject;
        return table.GetValue(key);
    }

    /// <summary>
    /// 寻找根的表格GameObject
    /// </summary>
    /// <returns></returns>
    private ControllerTable FindRootTable()
    {
        // Ancestors that are themselves named tables are skipped, so only an unnamed table counts
        // as a root.
        Transform parentTarg = transform.parent;
        while (parentTarg != null)
        {
            ControllerTable ct = parentTarg.GetComponent<ControllerTable>();
            if (ct != null && string.IsNullOrEmpty(ct.Name))
                return ct;
            parentTarg = parentTarg.parent;
        }
        return null;
    }

    /// <summary>
    /// 建立键值映射表
    /// </summary>
    private void CookTable()
    {
        bool bHaveRoot = false;
        if (!string.IsNullOrEmpty(Name))
        {
            ControllerTable rootTable = FindRootTable();
            if (rootTable != null)
            {
                // Entries added below go into the root's map. The root can only return "Name:key"
                // lookups after this child's CookTable has run.
                this._KeyValueMap = rootTable.KeyValueMap;
                bHaveRoot = true;
            }
        }

        if (this._KeyValueMap == null)
            this._KeyValueMap = new Dictionary<string, GameObject>();


        if (KeyList != null && ValueList != null)
        {
            int keyCount = this.KeyList.Count;
            int valueCount = this.ValueList.Count;
            // Pairs only up to the shorter list, so extra keys or values are ignored.
            for (int i = 0; i < keyCount && i < valueCount; ++i)
            {
                string key = this.KeyList[i];
                GameObject value = this.ValueList[i];
                if (!string.IsNullOrEmpty(key))
                {
                    // For example, Name "shop" with key "btn" becomes "shop:btn". Dictionary.Add
                    // throws if the same resulting key was already added.
                    string strAppKey = bHaveRoot ? this.Name + ":" + key : key;
                    if (null == value)//表不为空，但是找不到对应的值
                        continue;//放弃
                    _KeyValueMap.Add(strAppKey, value);
                }
            }
        }
    }
}
