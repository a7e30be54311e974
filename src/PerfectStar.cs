/*
 * Shows a pooled star burst at a world position, rotated -90 degrees about x. After one second it
 * stops the particles, hides itself and returns its GameObject to GamePlay's star pool.
 */
using UnityEngine;
using System.Collections;

public class PerfectStar : MonoBehaviour {

	public ParticleSystem ps;

	void Start () {

	}

	void Update () {

	}

	public void Play(Vector3 pos) {
		gameObject.SetActive(true);
		gameObject.transform.position = pos;
		gameObject.transform.localEulerAngles = new Vector3(-90, 0, 0);
		ps.Play();
		StartCoroutine("WaitAndDestroy");
	}

	public IEnumerator WaitAndDestroy () {
		yield return new WaitForSeconds(1f);
		ResetPerfectStar();
	}

	public void ResetPerfectStar() {
		ps.Stop();
		gameObject.SetActive(false);
		GamePlay.Instance.GetPerfectStarPool().RecycleObject(this.gameObject);
	}
}
