using UnityEngine;

/// <summary>
/// The character. Cube n is shown at height n and swings to 180°, where it sits under the
/// character; only the next cube, at the character's own level, matters. Falling onto its top
/// while it is (nearly) at 180° lands on it; if it reaches 180° while the character is below its
/// top, the round ends.
/// </summary>
public class Role : MonoBehaviour
{
    // 起跳速度与重力：跳起约 1.2 高，0.2 秒后越过下一个方块顶部，0.5 秒后落回该高度
    const float JumpSpeed = 7f;
    const float Gravity = 20f;
    // 方块距 180° 不超过此角度时可以落在它上面
    const float LandDegree = 20f;

    int level = 0;
    float height = 0;
    float speed = 0;
    bool isJumping = false;
    bool isAlive = true;

    void Update()
    {
        if (!isAlive)
        {
            return;
        }

        CubeObj cube = GamePlay.Instance.GetCubeObj(level);
        float top = level + 1;

        if (isJumping)
        {
            float lastHeight = height;
            speed -= Gravity * Time.deltaTime;
            height += speed * Time.deltaTime;

            if (cube != null && lastHeight >= top && height <= top && Mathf.Abs(cube.GetDegree() - 180) <= LandDegree)
            {
                Land(cube);
                return;
            }
            if (height <= level)
            {
                height = level;
                isJumping = false;
            }
        }
        transform.localPosition = Vector3.up * height;

        if (cube != null && cube.GetDegree() == 180 && height < top)
        {
            isAlive = false;
            GamePlay.Instance.GameEnd();
        }
    }

    void Land(CubeObj cube)
    {
        level++;
        Stand(level);

        cube.Stop();
        GamePlay.Instance.CheckPerfect(cube);
        GamePlay.Instance.cameraMover.MoveUp(1);
        BubbleMgr.Instance.GetBubbleEffectPool().GetOne().Play(transform.position);
        GamePlay.Instance.CheckAndSendGift();
    }

    void Stand(int layer)
    {
        level = layer;
        height = layer;
        speed = 0;
        isJumping = false;
        transform.localPosition = Vector3.up * height;
    }

    public void Init()
    {
        isAlive = true;
        Stand(0);
    }

    public void Jump()
    {
        if (!isAlive || isJumping)
        {
            return;
        }
        isJumping = true;
        speed = JumpSpeed;
        GetComponent<EyeAnim>().ActionEye();
    }

    public void Revive(int layer)
    {
        isAlive = true;
        Stand(layer);
    }
}
