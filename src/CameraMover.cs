/*
 * Moves the camera holder with its TweenPosition, either to a fixed starting spot over half a
 * second or upward by a given distance over 0.3 seconds.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour 
{
	public Camera camera;

    public void InitCamera()
    {
        TweenPosition tp = gameObject.GetComponent<TweenPosition>();
        tp.from = transform.localPosition;
        tp.to = new Vector3(0, 3, -13);
        tp.duration = 0.5f;
        tp.ResetToBeginning();
        tp.PlayForward();
    }

    public void MoveUp(float dis)
    {
        TweenPosition tp = gameObject.GetComponent<TweenPosition>();
        // Starting from the current local position lets a move begin smoothly even while an
        // earlier tween is only part way through.
        tp.from = transform.localPosition;
        tp.to = tp.from + Vector3.up * dis;
        tp.duration = 0.3f; 
        tp.ResetToBeginning();
        tp.PlayForward();
    }
}
