// ROHelper's documented rules, by plain calls of its static methods.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ROHelperTests
{
    // CSV rows: row 0 names the columns, later rows become dictionaries; a repeated name keeps the later cell, extra cells drop.
    [Fact]
    public void CsvRowsByHeader()
    {
        var rows = ROHelper.ConvertCsvListToListWithAttributes(new List<string[]> { new[] { "id", "name", "id" }, new[] { "1", "a", "2", "x" }, new[] { "3", "b", "4" } });
        Assert.Equal(2, rows.Count);
        Assert.Equal(new Dictionary<string, string> { ["id"] = "2", ["name"] = "a" }, rows[0]);
        Assert.Equal("b", rows[1]["name"]);
        Assert.Empty(ROHelper.ConvertCsvListToListWithAttributes(new List<string[]> { new[] { "id" } }));
        Assert.Throws<IndexOutOfRangeException>(() => ROHelper.ConvertCsvListToListWithAttributes(new List<string[]> { new[] { "id", "name" }, new[] { "1" } }));
        Assert.Equal((0, 0, 12), (ROHelper.ParseInt(""), ROHelper.ParseInt("abc"), ROHelper.ParseInt("12")));
        Assert.Equal((true, true, false), (ROHelper.IsStringEmptyOr0(""), ROHelper.IsStringEmptyOr0("0"), ROHelper.IsStringEmptyOr0("00")));
    }

    // Geometry: corners, turned bounds, 2D overlap, rect from bounds, lines extended and interpolated.
    [Fact]
    public void Geometry()
    {
        var b = new Bounds(new Vector3(1, 0, 0), new Vector3(2, 2, 2));
        var corners = b.GetCorners();
        Assert.Equal(8, corners.Distinct().Count());
        Assert.All(corners, c => Assert.True((c.x == 0 || c.x == 2) && Math.Abs(c.y) == 1 && Math.Abs(c.z) == 1));
        Assert.All(b.GetCorners(false), c => Assert.Equal(1f, Math.Abs(c.x)));
        Assert.Equal(new Vector3(2, 0, -3), new Vector3(1, 2, 3).Times(new Vector3(2, 0, -1)));

        var t = new GameObject("t").transform; // moved and flipped: the box holding the eight turned corners
        t.localPosition = new Vector3(1, 0, 0);
        t.localScale = new Vector3(2, -1, 1);
        var moved = t.TransformBounds(new Bounds(new Vector3(0, 1, 0), new Vector3(1, 1, 0)));
        Assert.Equal((new Vector3(1, -1, 0), new Vector3(2, 1, 0)), (moved.center, moved.size));
        Assert.Equal(new Vector3(1, 1, 0), t.InverseTransformBounds(moved).size);

        var r = new Bounds(new Vector3(2, 3, 9), new Vector3(4, 2, 1)).Rect();
        Assert.Equal((0f, 2f, 4f, 4f), (r.xMin, r.yMin, r.xMax, r.yMax));
        Assert.True(ROHelper.Intersets2D(new Bounds(Vector3.zero, Vector3.one * 2), new Bounds(new Vector3(-1.2f, 1.2f, 50), Vector3.one)));
        Assert.False(ROHelper.Intersets2D(new Bounds(Vector3.zero, Vector3.one * 2), new Bounds(new Vector3(1.5f, 1.5f, 0), Vector3.one))); // corners touch
        Assert.False(ROHelper.Intersets2D(new Bounds(Vector3.zero, Vector3.one), new Bounds(new Vector3(3, 0, 0), Vector3.one)));

        Assert.Equal(new Vector2(6, 8), ROHelper.ExtendPoint1Point2By(Vector2.zero, new Vector2(3, 4), 5));
        Assert.Equal(new Vector3(3, 0, 0), ROHelper.GetRatioPositionBetweenPointAPointB(Vector3.zero, new Vector3(2, 0, 0), 1.5f));
        var box = new Bounds(new Vector3(0, 2, 0), new Vector3(2, 4, 0));
        Assert.True(ROHelper.PositionIsAboveBoundsPercentage(new Vector3(0, -1, 0), box, 0.5f));
        Assert.False(ROHelper.PositionIsAboveBoundsPercentage(new Vector3(0, -3, 0), box, 0.5f));
    }

    // Time texts: two-digit minutes and seconds, minutes never folded into hours; Unix seconds and the UTC day's start.
    [Fact]
    public void TimeTexts()
    {
        Assert.Equal("02m05s", ROHelper.ConvertTimeToStrMS(125));
        Assert.Equal("100m00s", ROHelper.ConvertTimeToStrMS(6000));
        Assert.Equal("00m00s", ROHelper.ConvertTimeToStrMS(0));
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        Assert.InRange(ROHelper.MyTime(), now - 2, now + 2);
        int day = ROHelper.MyTimeWithoutTodaySeconds();
        Assert.Equal(0, day % 86400);
        Assert.InRange(now - day, 0, 86400);
    }

    // Angle stepping: at most p3 degrees the shorter way round, exactly p2 when within p3.
    [Fact]
    public void AngleStepping()
    {
        Assert.Equal(-5f, ROHelper.tweenToRotation(350, 10, 5));
        Assert.Equal(365f, ROHelper.tweenToRotation(10, 350, 5));
        Assert.Equal(10f, ROHelper.tweenToRotation(0, 90, 10));
        Assert.Equal(80f, ROHelper.tweenToRotation(90, 0, 10));
        Assert.Equal(90f, ROHelper.tweenToRotation(85, 90, 10));
        Assert.Equal(10f, ROHelper.tweenToRotation(355, 10, 20));
    }

    // Screen ratio: wider than 0.56 scales y (or the scale) by 0.56 / ratio, again on each call; narrower screens are left alone.
    [Fact]
    public void ScreenRatioPlacement()
    {
        var rt = (RectTransform)new GameObject("ui", typeof(RectTransform)).transform;
        try
        {
            Screen.width = 1536;
            Screen.height = 2048;
            rt.anchoredPosition = new Vector2(50, 400);
            ROHelper.PlaceByScreenRatio(rt);
            Assert.Equal(298.67f, rt.anchoredPosition.y, 1);
            Assert.Equal(50f, rt.anchoredPosition.x);
            ROHelper.ScaleByScreenRatio(rt);
            ROHelper.ScaleByScreenRatio(rt);
            Assert.Equal(0.5575f, rt.localScale.z, 3);
            Assert.Equal(0.5575f * 0.7467f, ROHelper.GetScaleByScreenRatio(rt).x, 3);
            Screen.width = 1080;
            Screen.height = 2160;
            ROHelper.PlaceByScreenRatio(rt);
            Assert.Equal(298.67f, rt.anchoredPosition.y, 1);
            Assert.Equal(Vector3.one, ROHelper.GetScaleByScreenRatio(rt));
        }
        finally
        {
            Screen.width = 1080;
            Screen.height = 1920;
        }
    }

    // Shuffle: a new list with the same items; the input stays as it was. An item moved to a lower index lands there, the rest keep their order.
    [Fact]
    public void ShuffleKeepsTheItems()
    {
        var moved = new List<int> { 0, 1, 2, 3 };
        moved.ListPlaceIndexTo(3, 1);
        Assert.Equal(new[] { 0, 3, 1, 2 }, moved);
        var list = Enumerable.Range(0, 50).ToList();
        var mixed = ROHelper.Shuffle(list);
        Assert.NotSame(list, mixed);
        Assert.Equal(Enumerable.Range(0, 50), list);
        Assert.Equal(Enumerable.Range(0, 50), mixed.OrderBy(x => x));
        Assert.Empty(ROHelper.Shuffle(new List<int>()));
    }

    // The object's own component once, then its children's.
    [Fact]
    public void ComponentInSelfAndChildren()
    {
        var parent = new GameObject("parent", typeof(SpriteRenderer));
        var child = new GameObject("child", typeof(SpriteRenderer));
        child.transform.SetParent(parent.transform);
        Assert.Equal(new[] { parent.GetComponent<SpriteRenderer>(), child.GetComponent<SpriteRenderer>() }, ROHelper.GetComponentInSelfAndChildren<SpriteRenderer>(parent.transform, false));
    }
}
