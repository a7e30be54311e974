using UnityEngine;

public static class uiTools
{
    public delegate void Callback();

    public static void setLocalPositionX(this Transform transform, float x)
    {
        Vector3 pos = transform.localPosition;
        pos.x = x;
        transform.localPosition = pos;
    }
}
