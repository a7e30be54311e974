using UnityEngine;

public class ReviveBehaviour : MonoBehaviour {

	public UISprite filledSprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetPercent(float percent) {
		// The fill amount is a fraction; the sprite shows values from 0 to 1.
		filledSprite.fillAmount = percent;
	}
}
