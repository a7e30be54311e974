using UnityEngine;

/// <summary>
/// One of the nine themes: its sky, its cube templates (pooled) and the colours of the stack.
/// The cubes of a round sit under its transform.
/// </summary>
public class ThemeData : MonoBehaviour
{
    public Material skyMaterial;

    public CubeObj[] cubeTemps;

    // 按层循环使用的方块颜色
    public Color[] colors = new Color[] { Color.white };

    private CubeObjPool[] cubeObjPools;

    void Awake()
    {
        cubeObjPools = new CubeObjPool[cubeTemps.Length];
        for (int i = 0; i < cubeTemps.Length; i++)
        {
            cubeObjPools[i] = new CubeObjPool(cubeTemps[i], 5);
        }
    }

    public void Init()
    {
        gameObject.SetActive(true);
        GamePlay.Instance.SetSkybox(skyMaterial);
    }

    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public CubeObj GetRandomCubeObj()
    {
        CubeObjPool pool = cubeObjPools[Random.Range(0, cubeObjPools.Length)];
        CubeObj cube = pool.GetOne();
        cube.objPool = pool;
        return cube;
    }

    public Color GetColorByIndex(int index)
    {
        return colors[index % colors.Length];
    }
}
