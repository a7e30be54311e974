using UnityEngine;
using DG.Tweening;

/// <summary>
/// Floating score text such as "+2": it rises and fades, then goes back to its pool.
/// </summary>
public class TextEffect : MonoBehaviour
{
    public TextMesh textMesh;

    public void Play(Vector3 pos, string text)
    {
        gameObject.SetActive(true);
        transform.position = pos;
        textMesh.text = text;
        textMesh.color = Color.white;

        DOTween.To(() => transform.position, x => transform.position = x, pos + Vector3.up, 0.8f).SetEase(Ease.OutSine);
        DOTween.To(() => textMesh.color, x => textMesh.color = x, new Color(1, 1, 1, 0), 0.8f).OnComplete(ResetTextEffect);
    }

    public void ResetTextEffect()
    {
        gameObject.SetActive(false);
        GamePlay.Instance.GetTextEffectPool().RecycleObject(gameObject);
    }
}
