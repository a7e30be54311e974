/*
 * Makes up to two eye objects glance in a random direction, each tweening over 0.3 seconds to an
 * offset from the position it had when Awake ran.
 */
using UnityEngine;
using DG.Tweening;

public class EyeAnim : MonoBehaviour 
{
    public GameObject eye1;
    public GameObject eye2;

    Vector3 eye1OriginPos;
    Vector3 eye2OriginPos;

	// Use this for initialization
	void Awake () 
    {
        if (eye1 != null)
        {
            eye1OriginPos = eye1.transform.localPosition;
        }
        if (eye2 != null)
        {
            eye2OriginPos = eye2.transform.localPosition;
        }
	}

	void Start()
	{
	}


	// Update is called once per frame
	void Update () 
    {	
	}

    public void ActionEye()
    {
        Vector2 rand = Random.insideUnitCircle;
        
        // Scaling the unit-disc sample keeps each offset within 0.1 of the original position; both
        // eyes share the offset so they look the same way.
        rand *= 0.1f;
        
        if (eye1 != null)
        {   
            // Offsets are measured from the stored origin rather than the current position, so
            // repeated calls never drift.
            Vector3 eye1Dest = eye1OriginPos +  new Vector3(rand.x, rand.y, 0);

            DOTween.To(()=> eye1.transform.localPosition, x=> eye1.transform.localPosition = x, eye1Dest, 0.3f)
                .SetEase(Ease.InSine);
        }

        if (eye2 != null)
        {   
            Vector3 eye2Dest = eye2OriginPos +  new Vector3(rand.x, rand.y, 0);

            DOTween.To(()=> eye2.transform.localPosition, x=> eye2.transform.localPosition = x, eye2Dest, 0.3f)
                .SetEase(Ease.InSine);
        }
    }
}
