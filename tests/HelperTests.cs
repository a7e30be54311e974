/*
 * Exercises three helpers: ControllerTable name lookup across a parent and child table,
 * Constance's screen size in UI units as set by uiRoot and Screen, and Constance's two clock
 * readings. The first two tests reset Host so that objects left over from earlier tests don't turn
 * up in their searches; the clock test makes no objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelperTests
{
    /// <summary>
    /// Runs twice; with true, the child table answers a lookup while its holder is still inactive,
    /// so both orders of building the tables are covered.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ControllerTableMergesNamedChildTablesIntoTheRootAndFallsBackToAChildByName(bool childCooksFirst)
    {
        Host.Reset();
        GameObject holder = new GameObject("holder");
        // With the holder inactive, neither root nor child is active in the hierarchy, so
        // AddComponent below does not wake them until the holder is set active.
        holder.SetActive(false);
        GameObject root = new GameObject("root"), child = new GameObject("child"), a = new GameObject("a"), b = new GameObject("b");
        root.transform.parent = holder.transform;
        child.transform.parent = root.transform;
        ControllerTable rootTable = root.AddComponent<ControllerTable>();
        rootTable.KeyList = new List<string> { "a", "" };
        rootTable.ValueList = new List<GameObject> { a, b };
        ControllerTable childTable = child.AddComponent<ControllerTable>();
        childTable.Name = "Child";
        childTable.KeyList = new List<string> { "b", "none" };
        childTable.ValueList = new List<GameObject> { b, null };
        if (childCooksFirst) Assert.Same(b, childTable.GetValue("Child:b"));
        holder.SetActive(true);

        Assert.Same(a, ControllerTable.GetObject(root, "a"));
        Assert.Same(b, rootTable.GetValue("Child:b"));
        Assert.Same(b, childTable.GetValue("Child:b"));
        Assert.Null(rootTable.GetValue("b"));
        // The root and child lists hold four keys between them, yet only two entries are expected
        // in the root map.
        Assert.Equal(2, rootTable.KeyValueMap.Count);
        Assert.Same(root, ControllerTable.GetObject(holder, "root"));
        // An unknown name is expected to throw NullReferenceException rather than return null.
        Assert.Throws<NullReferenceException>(() => ControllerTable.GetObject(holder, "missing"));
    }

    [Fact]
    public void ScreenSizesInUiUnitsForLandscapePortraitAndManualWidth()
    {
        Host.Reset();
        uiRoot root = new GameObject("ui").AddComponent<uiRoot>();
        Screen.width = 1280;
        Screen.height = 720;
        // Landscape 1280x720: the height is 640 and the width follows the aspect ratio, 640 * 1280
        // / 720 ≈ 1137.778, checked to three decimals.
        Assert.Equal(640f, Constance.getScreenHeight());
        Assert.Equal(640f * 1280 / 720, Constance.getScreenWidth(), 3);

        Screen.width = 720;
        Screen.height = 1280;
        // Portrait 720x1280: the height becomes 1136 and the width is 1136 * 720 / 1280 = 639.
        Assert.Equal(1136f, Constance.getScreenHeight());
        Assert.Equal(1136f * 720 / 1280, Constance.getScreenWidth(), 3);

        root.manualWidth = true;
        // With manualWidth on, the width is fixed at 640 and the height scales instead, 640 * 1280
        // / 720 ≈ 1137.778.
        Assert.Equal(640f, Constance.getScreenWidth());
        Assert.Equal(640f * 1280 / 720, Constance.getScreenHeight(), 3);
    }

    [Fact]
    public void ClockCountsSecondsAndMillisecondsFromTheSameStart()
    {
        DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Spins until the clock's millisecond is between 100 and 900, so the reads that follow sit
        // away from a second boundary.
        while (DateTime.Now.Millisecond < 100 || DateTime.Now.Millisecond > 900) { }
        double before = (DateTime.Now - start).TotalSeconds;
        double seconds = Constance.GetCurrentTime();
        double millis = Constance.GetCurrentTimeMillsecond();
        double after = (DateTime.Now - start).TotalSeconds;
        // Both values must fall between the readings taken before and after them, which shows that
        // seconds and milliseconds count from the same local-time 1970 start.
        Assert.InRange(seconds, before, after);
        Assert.InRange(millis, before * 1000, after * 1000);
    }
}
