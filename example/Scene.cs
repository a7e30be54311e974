// The host's part, as Unity would do it: builds the scene and the prefabs that Resources.Load and
// uiRoot ask for. Each object gets a child for every field the scripts read, with the extra
// components they fetch; a field that points back at an owner gets that owner. Art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Each window prefab is registered under its own type name, the name uiRoot passes to
    /// Resources.Load.
    /// </summary>
    static readonly string[] Windows = { "LoadingWindow", "MenuWindow", "SkinWindow", "ShopWindow", "DailyBonusWindow", "GiftBagWindow", "DialogWindow" };
    static readonly Type[] Parts = { typeof(uiRoot), typeof(BackKeyManager), typeof(AdsMgr), typeof(SoundMgr), typeof(BubbleMgr), typeof(AppDebug), typeof(GamePlay), typeof(AppMain) };

    // How many elements an array of each kind holds.
    static readonly Dictionary<Type, int> Counts = new Dictionary<Type, int>
    {
        { typeof(BonusItem), 7 }, { typeof(ShopItem), 6 }, { typeof(CharItem), UserData.CharCount },
        { typeof(ThemeItem), UserData.ThemeCount }, { typeof(ThemeData), 9 }, { typeof(CubeObj), 2 },
    };

    // Components that the scripts fetch with GetComponent, by the type or the field they sit on.
    static readonly Dictionary<string, Type[]> Extras = new Dictionary<string, Type[]>
    {
        { "UIWindow", new[] { typeof(UIPanel) } }, { "CubeObj", new[] { typeof(TweenRotation), typeof(ColorAgent) } },
        { "CameraMover", new[] { typeof(TweenPosition) } }, { "Role", new[] { typeof(EyeAnim) } },
        { "reviveBtn", new[] { typeof(TweenScale) } }, { "charBtnSelected", new[] { typeof(UISprite) } },
        { "themeBtnSelected", new[] { typeof(UISprite) } },
    };

    // Parts of the menu that sit under its game and result roots.
    static readonly Dictionary<string, string> Parents = new Dictionary<string, string>
    {
        { "score", "gameRoot" }, { "jumpBtn", "gameRoot" }, { "scoreLabel", "gameRoot" }, { "onceAgain", "resultRoot" },
        { "skipBtn", "resultRoot" }, { "reviveBtn", "resultRoot" }, { "reviveByAdBtn", "resultRoot" },
        { "reviveByMoneyBtn", "resultRoot" }, { "toast", "toastRoot" },
    };

    /// <summary>
    /// An object starts inactive when its name contains any of these, so "allThemeData4" or a
    /// template such as "cubeTemps0" is built hidden.
    /// </summary>
    static readonly string[] Hidden = { "gameRoot", "resultRoot", "toastRoot", "Temp", "allThemeData" };

    public static void Build()
    {
        Host.Reset();
        GameObject prefabs = new GameObject("Prefabs");
        // The inactive container keeps every prefab inactive in the hierarchy.
        prefabs.SetActive(false);
        foreach (string w in Windows)
            Host.Register(w, Make(w, prefabs.transform, typeof(GamePlay).Assembly.GetType(w), new List<Component>()));
        // Character prefabs are registered as "Role/Role1" to "Role/Role19".
        for (int i = 1; i <= UserData.CharCount; i++)
            Host.Register("Role/Role" + i, Make("Role" + i, prefabs.transform, typeof(Role), new List<Component>()));

        GameObject scene = new GameObject("Scene");
        // The scene stays inactive until all parts and their fields exist, then turns active at
        // once.
        scene.SetActive(false);
        foreach (Type part in Parts) Make(part.Name, scene.transform, part, new List<Component>());
        scene.SetActive(true);
    }

    /// <summary>
    /// Adds the type itself when it is a component other than Transform, the Extras for each type
    /// up its base chain (so every UIWindow gets a UIPanel) and those for its name. owners becomes
    /// a new list, so fields see the components of this object and its ancestors, never a
    /// sibling's.
    /// </summary>
    static GameObject Make(string name, Transform parent, Type type, List<Component> owners)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(!Hidden.Any(name.Contains));
        List<Type> types = new List<Type>();
        if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform)) types.Add(type);
        Type[] extra;
        for (Type t = type; t != null; t = t.BaseType)
            if (Extras.TryGetValue(t.Name, out extra)) types.AddRange(extra);
        if (Extras.TryGetValue(name, out extra)) types.AddRange(extra);

        List<Component> added = types.Select(go.AddComponent).ToList();
        owners = owners.Concat(added).ToList();
        foreach (Component c in added)
        {
            // Tweeners start disabled so none plays before a script enables it.
            if (c is UITweener) ((UITweener)c).enabled = false;
            Fill(c, owners);
        }
        return go;
    }

    static void Fill(Component c, List<Component> owners)
    {
        // Walks from the concrete type up to MonoBehaviour, each level's own fields once; only
        // public or [SerializeField] fields reading null are set, so value-type fields and
        // initialised ones such as ThemeData.colors keep their values.
        for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null)
                {
                    string parent;
                    // A field named in Parents is made under that child of this object, e.g.
                    // MenuWindow's score under its gameRoot.
                    Transform under = Parents.TryGetValue(f.Name, out parent) ? c.transform.FindChild(parent) : c.transform;
                    f.SetValue(c, Value(f.FieldType, f.Name, under, owners));
                }
    }

    static object Value(Type type, string name, Transform parent, List<Component> owners)
    {
        int count;
        // A counted array gets one element per slot, named with the index appended, so
        // allThemeData0 to allThemeData8; any other array stays null.
        if (type.IsArray && Counts.TryGetValue(type.GetElementType(), out count))
        {
            Array array = Array.CreateInstance(type.GetElementType(), count);
            for (int i = 0; i < count; i++) array.SetValue(Value(type.GetElementType(), name + i, parent, owners), i);
            return array;
        }
        // A field whose type an owner has gets the nearest one, e.g. CharItem.roleScrollView gets
        // the RoleScrollView whose items array holds it.
        Component owner = owners.LastOrDefault(type.IsInstanceOfType);
        if (owner != null) return owner;
        if (type == typeof(Material) || type == typeof(AudioClip))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
            // The asset is named after holder and field, e.g. SoundMgr's landClip becomes
            // "SoundMgr.landClip".
            asset.name = parent.name + "." + name;
            return asset;
        }
        if (type == typeof(GameObject)) return Make(name, parent, type, owners);
        // A Transform field gets a bare child, since Make adds no Transform, and GetComponent
        // returns that child's own transform.
        if (typeof(Component).IsAssignableFrom(type)) return Make(name, parent, type, owners).GetComponent(type);
        return null;
    }
}
