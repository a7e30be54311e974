/*
 * Tints a gem sprite, then grows it from zero while moving it to pass over 0.3 to 0.4 s. After
 * delay, it shrinks the sprite back while moving it to to over 0.8 s. Once the move ends, it hides
 * the gem.
 */
using UnityEngine;
using DG.Tweening;

public class GemEffect : MonoBehaviour {

	public UISprite gemSprite;

	void Start () {

	}

	void Update () {

	}

	public void Play (Vector3 from, Vector3 pass, Vector3 to, float delay, Color color) {
		gemSprite.color = color;
		gameObject.SetActive(true);
		gameObject.transform.localScale = Vector3.zero;
		gameObject.transform.localPosition = from;

		// 宝石的路径移动效果
		DOTween.To(
			() => { return transform.localPosition; },
			x => { transform.localPosition = x; },
			pass, Random.Range(0.3F, 0.4F)).SetEase(Ease.OutSine).OnComplete(delegate() {
				DOTween.To(
					() => { return transform.localPosition; },
					x => { transform.localPosition = x; },
					to, 0.8f).SetDelay(delay).SetEase(Ease.InQuart).OnComplete(delegate() {
						ResetGemEffect();
					});
			});

		// 宝石的膨胀效果
		DOTween.To(
			() => { return transform.localScale; },
			x => { transform.localScale = x; },
			Vector3.one, Random.Range(0.3F, 0.4F)).SetEase(Ease.OutSine).OnComplete(delegate() {
				DOTween.To(
					() => { return transform.localScale; },
					x => { transform.localScale = x; },
					Vector3.zero, 0.8f).SetDelay(delay).SetEase(Ease.InQuart);
			});
	}

	public void ResetGemEffect() {
		gameObject.SetActive(false);
		// The gem is destroyed half a second after hiding, not pooled.
		Destroy(gameObject, 0.5F);
	}
}
