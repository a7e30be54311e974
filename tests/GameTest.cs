using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using DG.Tweening;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new player's game in the scene that the example builds.</summary>
public abstract class GameTest
{
    [ModuleInitializer]
    internal static void UseTemporaryDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
    }

    protected GameTest()
    {
        UserData.Clear();
        DOTween.timeScale = 1;
        Scene.Build();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    protected static T Live<T>(Func<T, bool> which = null) where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(which ?? (t => true));
    }

    /// <summary>Waits for the cube at `level` and jumps so as to land on it: after it stops
    /// turning (perfect), or while it is still 10° short.</summary>
    protected static void JumpOnto(int level, bool perfect)
    {
        Transform role = GamePlay.Instance.GetRole().transform;
        CubeObj cube;
        while ((cube = Live<CubeObj>(c => c.IsMoving() && c.transform.localPosition.y == level)) == null) Host.Frame(Program.FrameTime);
        TweenRotation turn = cube.GetComponent<TweenRotation>();
        float speed = Mathf.Abs(turn.from.y - 180) / turn.duration, lead = perfect ? 0.35f : 0.5f + 10 / speed;
        while (Mathf.Abs(cube.GetDegree() - 180) / speed > lead || role.localPosition.y != level) Host.Frame(Program.FrameTime);
        Run("tap MenuWindow.OnJumpBtnTouchDown");
        do Host.Frame(Program.FrameTime); while (role.localPosition.y > level && role.localPosition.y != level + 1);
    }
}
