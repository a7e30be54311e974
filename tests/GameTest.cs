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

    protected static MenuWindow Menu { get { return MenuWindow.Instance; } }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    protected static T Live<T>(Func<T, bool> which = null) where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(which ?? (t => true));
    }

    /// <summary>Runs frames until the condition holds, at most `seconds` of them.</summary>
    protected static void WaitUntil(Func<bool> condition, float seconds = 5)
    {
        for (float t = 0; !condition(); t += Program.FrameTime)
        {
            Assert.True(t < seconds, "waited in vain");
            Host.Frame(Program.FrameTime);
        }
    }

    /// <summary>The first start of a new player, up to the menu with the bonus and gift bag closed.</summary>
    protected static void StartToMenu()
    {
        Run("wait 4", "key Escape", "wait 1", "key Escape", "wait 1");
        Assert.Equal(new[] { "MenuWindow" }, UnityEngine.Object.FindObjectsOfType<UIWindow>().Select(w => w.GetType().Name));
    }

    protected static void PlayUntilHit()
    {
        Run("tap MenuWindow.OnPlayBtnClick");
        WaitUntil(() => Menu.resultRoot.gameObject.activeSelf);
    }

    /// <summary>Waits for the cube at `level` and jumps so as to land on it: after it stops
    /// turning (perfect), or while it is still 10° short.</summary>
    protected static void JumpOnto(int level, bool perfect)
    {
        Transform role = GamePlay.Instance.GetRole().transform;
        CubeObj cube = null;
        WaitUntil(() => (cube = Live<CubeObj>(c => c.IsMoving() && c.transform.localPosition.y == level)) != null);
        TweenRotation turn = cube.GetComponent<TweenRotation>();
        float speed = Mathf.Abs(turn.from.y - 180) / turn.duration, lead = perfect ? 0.35f : 0.5f + 10 / speed;
        WaitUntil(() => Mathf.Abs(cube.GetDegree() - 180) / speed <= lead && role.localPosition.y == level);
        Run("tap MenuWindow.OnJumpBtnTouchDown", "wait 0.02");
        WaitUntil(() => role.localPosition.y == level || role.localPosition.y == level + 1);
    }
}
