/*
 * Drives a mesh's _Color. SetColor stores a base colour and applies it, and Shine brightens that
 * base by 1.6 and tweens back to it over one second.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class ColorAgent : MonoBehaviour 
{
    const float ColorScale = 1.6f;
    const float ShineTime = 1f;

    public MeshRenderer renderer;

    Color color = Color.white;
    Color currentColor = Color.white;
    
    // Use this for initialization
    void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void Shine()
    {
        // Only RGB is scaled, so alpha keeps its value; with red at 0.5 the flash starts at 0.8
        // and fades back to 0.5.
        currentColor.r = color.r * ColorScale;
        currentColor.g = color.g * ColorScale;
        currentColor.b = color.b * ColorScale;

        UpdateColor(currentColor);
        
        DOTween.To(()=> currentColor, x=> 
        {
            currentColor = x; 
            UpdateColor(currentColor);
        }, color, ShineTime).SetTarget(gameObject);

    }

    public void SetColor(Color color)
    {
        this.color.r = color.r;
        this.color.g = color.g;
        this.color.b = color.b;

        // Shine's tween is targeted at this gameObject, so killing it here stops a running fade
        // from overwriting the new colour.
        DOTween.Kill(gameObject);
        UpdateColor(this.color);
    }

    public void UpdateColor(Color color)
    {
        renderer.material.SetColor("_Color", color);
    }
}
