using UnityEngine;
using DG.Tweening;

/// <summary>
/// A glow ring around the stack on a perfect landing: it grows and fades, then goes back to its pool.
/// </summary>
public class PerfectEffect : MonoBehaviour
{
    public MeshRenderer renderer;

    public void SetPosition(Vector3 pos)
    {
        transform.position = pos;
    }

    public void SetSize(float x, float y, float z)
    {
        transform.localScale = new Vector3(x, y, z);
    }

    public void PlayScale(float delay, float scale)
    {
        gameObject.SetActive(true);
        Vector3 size = transform.localScale;
        float t = 0;
        SetProgress(size, scale, t);

        DOTween.To(() => t, x =>
        {
            t = x;
            SetProgress(size, scale, t);
        }, 1f, 0.5f).SetDelay(delay).SetEase(Ease.OutSine).OnComplete(ResetPerfectEffect);
    }

    // t 从 0 到 1：尺寸从原始放大到 scale 倍，透明度从 1 到 0
    void SetProgress(Vector3 size, float scale, float t)
    {
        transform.localScale = size * (1 + (scale - 1) * t);
        renderer.material.SetColor("_Color", new Color(1, 1, 1, 1 - t));
    }

    public void ResetPerfectEffect()
    {
        gameObject.SetActive(false);
        GamePlay.Instance.GetPerfectEffectPool().RecycleObject(gameObject);
    }
}
