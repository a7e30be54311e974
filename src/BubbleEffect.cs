/*
 * Runs one pooled bubble particle burst. Play parents it under the manager's effect root, places
 * it and starts the particles, and Update returns it to the manager's pool once the particles
 * finish.
 */
using UnityEngine;

public class BubbleEffect : MonoBehaviour 
{
    public ParticleSystem ps;

    bool isPlaying = false;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {        
        // isPlaying makes sure the object is recycled once per Play call, not on every frame after
        // the system stops.
        if (isPlaying && !ps.isPlaying)
        {
            isPlaying = false;
            ResetBubbleEffect();
        }
	}

    public void Play(Vector3 pos)
    {
        transform.parent = BubbleMgr.Instance.bubbleEffectRoot;
        transform.position = pos;
        gameObject.SetActive(true);
        ps.Play();
        isPlaying = true;
    }

    public void ResetBubbleEffect()
    {
        gameObject.SetActive(false);

        BubbleMgr.Instance.GetBubbleEffectPool().RecycleObject(gameObject);
    }
}
