/*
 * Controls a pooled cube that spins about its local Y axis toward 180 degrees. Show places it and
 * starts the TweenRotation, Stop freezes it, and ResetCubeObj hides it and hands it back to its
 * pool. Colour changes and the shine flash go through the ColorAgent on the same object.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class CubeObj : MonoBehaviour 
{
    static Vector3 origin = new Vector3(0, 0, 9);

    public CubeObjPool objPool;

    TweenRotation tr;
    bool isMoving = false;

    // Use this for initialization
    void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
    
    public void Show(float degree, float speed, float z)
    {
        transform.localPosition = origin + Vector3.up * z;

        TweenRotation tr = gameObject.GetComponent<TweenRotation>();
        tr.enabled = true;
        
        tr.ignoreTimeScale = false;
        
        tr.from = Vector3.up * degree;
        tr.to = Vector3.up * 180;
        // Duration follows from a constant angular speed: from 0 degrees at speed 90, the turn to
        // 180 takes 2 seconds.
        tr.duration = Mathf.Abs(degree - 180) / speed;
        tr.style = TweenRotation.Style.Once;
        tr.PlayForward();
        tr.ResetToBeginning();

        isMoving = true;
    }

    public void Stop()
    {
        TweenRotation tr = gameObject.GetComponent<TweenRotation>();
        tr.enabled = false;

        isMoving = false;
    }

    public bool IsMoving()
    { 
        return isMoving; 
    }

    public void ResetCubeObj()
    {
        gameObject.SetActive(false);

        objPool.RecycleObject(gameObject);
    }

    public void Shine()
    {
        gameObject.GetComponent<ColorAgent>().Shine();
    }
        
    public float GetDegree()
    {
        // Unity reports local Euler angles in the 0–360 range, so a set value of -90 reads back as
        // 270.
        return transform.localEulerAngles.y;
    }

    public void SetDegree(float degree)
    {
        transform.localEulerAngles = Vector3.up * degree;
    }

    public void SetColor(Color color) 
    {
        gameObject.GetComponent<ColorAgent>().SetColor(color);
    }
}
