using UnityEngine;

/// <summary>
/// Holds the pool of bubble effects that play at the character's feet when it lands.
/// </summary>
public class BubbleMgr : MonoBehaviour
{
    public static BubbleMgr Instance = null;

    public Transform bubbleEffectRoot;

    public BubbleEffect bubbleEffectTemp;

    private BubbleEffectPool bubbleEffectPool;

    void Awake()
    {
        Instance = this;
        bubbleEffectPool = new BubbleEffectPool(bubbleEffectTemp, 5);
    }

    public BubbleEffectPool GetBubbleEffectPool()
    {
        return bubbleEffectPool;
    }
}
