/*
 * Checks geometry and time helpers with hand-worked numbers. Floats are compared with an absolute
 * tolerance of 1e-4 through Near, and rectangles by their four edges. The class needs no engine
 * scope; only the TimeMark test uses real time, sleeping the thread to let a short mark expire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using math;
using NorleTia;
using UnityEngine;
using Utils;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>001 geometry (AreaSplit, Diapason, Bezier, GraphUtils, Rect/Bounds/MathUtils) and time (TimeUtils, TimeMark).</summary>
    public class LibGeometryTests
    {
        static void Near(float e, float a) { Assert.True(Math.Abs(e - a) <= 1e-4f, "expected " + e + " got " + a); }
        static void Near(Vector3 e, Vector3 a) { Near(e.x, a.x); Near(e.y, a.y); Near(e.z, a.z); }
        /// <summary>
        /// Builds a Rect from its corners: MM(0, 4, 4, 10) has width 4 and height 6.
        /// </summary>
        static Rect MM(float xMin, float yMin, float xMax, float yMax) { return new Rect(xMin, yMin, xMax - xMin, yMax - yMin); }
        static void SameRect(Rect e, Rect a) { Near(e.xMin, a.xMin); Near(e.yMin, a.yMin); Near(e.xMax, a.xMax); Near(e.yMax, a.yMax); }

        [Fact]
        public void AreaSplit_PiecesTileAreaCuttingMidway_AndJoinIntersections()
        {
            var area = new Rect(0, 0, 10, 10);
            // Two columns; the left column holds two rects one above the other.
            var rects = new List<Rect> { new Rect(0, 0, 2, 2), new Rect(0, 6, 2, 2), new Rect(6, 0, 2, 8) };
            // Cuts fall midway between rects: the left column ends at x 2 and the right starts at
            // 6, so x 4; in the left column the gap from y 2 to 6 is cut at 4. Areas 16, 24 and 60
            // sum to 100.
            var pieces = AreaSplit.Split(area, rects, false);
            Assert.Equal(3, pieces.Count);
            Near(100f, pieces.Sum(p => p.borders.GetArea()));
            SameRect(MM(0, 0, 4, 4), pieces.Single(p => p.includedRect.yMin == 0 && p.includedRect.xMin == 0).borders);
            SameRect(MM(0, 4, 4, 10), pieces.Single(p => p.includedRect.yMin == 6).borders);
            SameRect(MM(4, 0, 10, 10), pieces.Single(p => p.includedRect.xMin == 6).borders);

            var overlapping = new List<Rect> { new Rect(0, 0, 4, 4), new Rect(7, 7, 1, 1), new Rect(2, 2, 4, 4) };
            // With joining on, the two overlapping rects merge in place into 0..6 by 0..6 and the
            // list shrinks to two.
            pieces = AreaSplit.Split(area, overlapping, true);
            Assert.Equal(2, pieces.Count);
            Assert.Equal(2, overlapping.Count);
            SameRect(MM(0, 0, 6, 6), overlapping[0]);
            Near(100f, pieces.Sum(p => p.borders.GetArea()));

            // A joined rect that grows over one checked before it is joined with that one too.
            var chain = new List<Rect> { MM(0, 0, 2, 1), MM(5, 0, 6, 1), MM(1, 0, 5.5f, 1), MM(8, 8, 9, 9) };
            // 0..2 and 1..5.5 join to 0..5.5, which now overlaps 5..6, giving 0..6.
            pieces = AreaSplit.Split(area, chain, true);
            Assert.Equal(2, pieces.Count);
            SameRect(MM(0, 0, 6, 1), chain[0]);
        }

        [Theory]
        [InlineData(3f, 1f, 2f, true, true, 2f, false)]
        [InlineData(3f, 1f, 1f, true, false, 1f, true)]
        [InlineData(1f, 3f, 5f, false, false, 3f, true)]
        [InlineData(1f, 3f, -5f, false, false, 1f, true)]
        public void Diapason_OrderFreeBounds(float a, float b, float v, bool contains, bool strict, float clamped, bool tryClamped)
        {
            var d = new Diapason(a, b);
            // The bounds are ordered whatever order they come in: min 1, max 3, length 2.
            Assert.Equal(new[] { 1f, 3f, 2f }, new[] { d.min, d.max, d.length });
            Assert.Equal(contains, d.Contains(v));
            Assert.Equal(strict, d.ContainsStrict(v));
            Assert.Equal(clamped, d.Clamp(v));
            var buf = v;
            // In these rows TryClamp returns true whenever v is not strictly inside, an edge value
            // included.
            Assert.Equal(tryClamped, d.TryClamp(ref buf));
            Assert.Equal(clamped, buf);
        }

        [Fact]
        public void Bezier_PointsAndDerivatives()
        {
            Vector3 p0 = Vector3.zero, p1 = new Vector3(2, 4, 0), p2 = new Vector3(4, 0, 0), p3 = new Vector3(6, 2, 0);
            var cubic = new[] { p0, p1, p2, p3 };
            // At t = 0.5 the quadratic is 0.25·p0 + 0.5·p1 + 0.25·p2 = (2, 2); at t = 1.5 the
            // result is the end point p2.
            Near(new Vector3(2, 2, 0), BezierHelper.GetPoint(new[] { p0, p1, p2 }, 0.5f));
            Near(p2, BezierHelper.GetPoint(new[] { p0, p1, p2 }, 1.5f));
            // Cubic at 0.5: 0.125·p0 + 0.375·p1 + 0.375·p2 + 0.125·p3 = (3, 1.75).
            Near(new Vector3(3, 1.75f, 0), BezierHelper.GetPoint(cubic, 0.5f));
            Near((p1 - p0) * 3f, BezierHelper.GetFirstDerivative(cubic, 0f));
            Near((p3 - p2) * 3f, BezierHelper.GetFirstDerivative(cubic, 1f));
            // Two points are not accepted as a curve.
            Assert.ThrowsAny<Exception>(() => BezierHelper.GetPoint(new[] { p0, p1 }, 0.5f));
        }

        [Fact]
        public void GraphUtils_FindsCyclesThroughEachNode()
        {
            // A, B and C form one loop; D only leads into it.
            var graph = new Dictionary<string, IList<string>>
            {
                { "A", new List<string> { "B" } },
                { "B", new List<string> { "C" } },
                { "C", new List<string> { "A" } },
                { "D", new List<string> { "A" } },
            };
            var cycles = GraphUtils.FindCycles(graph);
            Assert.Equal(3, cycles.Count);
            Assert.Equal(new[] { "B", "C", "A" }, cycles[0]);

            graph["C"] = new List<string>();
            // With no cycle the result is null, not an empty list.
            Assert.Null(GraphUtils.FindCycles(graph));
        }

        [Fact]
        public void RectBoundsMath_Rules()
        {
            var a = new Rect(0, 0, 2, 2);
            // Rects touching only at a corner count as intersecting.
            Assert.True(a.Intersect(new Rect(2, 2, 1, 1)) && a.Contains(a));
            Assert.False(a.Intersect(new Rect(2.1f, 0, 1, 1)) || a.Intersect(new Rect(0, -3, 1, 1)) || a.Contains(new Rect(1, 1, 2, 1)));
            var b = new Bounds(new Vector3(1, 1, 1), new Vector3(4, 2, 2));
            BoundsHelper.Scale(ref b, 2f);
            Near(new Vector3(8, 4, 4), b.size);
            // After the reset the two encapsulated points alone give the box, 1..3 by 2..5.
            b.ResetMinMax();
            b.Encapsulate(new Vector3(1, 2, 0));
            b.Encapsulate(new Vector3(3, 5, 0));
            SameRect(MM(1, 2, 3, 5), b.ToRect2D());
            // Built from two opposite corners; ToRect2D keeps x and y, giving 0..4 by 0..2.
            var c = BoundsHelper.Create(new Vector3(4, 0, 2), new Vector3(0, 2, 0));
            SameRect(new Rect(0, 0, 4, 2), c.ToRect2D());

            // The angle is signed: counterclockwise is positive.
            Near(90f, MathUtils.AngleBetweenDirections(new Vector2(1, 0), new Vector2(0, 1)));
            Near(-90f, MathUtils.AngleBetweenDirections(new Vector2(0, 1), new Vector2(1, 0)));
            Near(new Vector3(0, 1, 0), new Vector2(1, 0).Rotate(90));
        }

        [Fact]
        public void TimeUtils_AndTimeMark()
        {
            var y2020 = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            Assert.Equal(y2020, TimeUtils.FromUnixTimestamp(1577836800));
            // The timestamp and the UTC DateTime convert both ways.
            Assert.Equal(1577836800L, TimeUtils.ToTimeStampAsLong(y2020));

            Assert.False(TimeMark.empty.isActive);
            Assert.False(new TimeMark(-5).isActive);
            Assert.Equal(0, new TimeMark(0f).GetTimeToFinishAsInt());
            var mark = new TimeMark(100);
            Assert.True(mark.isActive);
            // The range allows for time passing and rounding since the mark was made.
            Assert.InRange(mark.GetTimeToFinishAsInt(), 99, 100);

            var shortMark = new TimeMark(0.05);
            Assert.True(shortMark.isActive);
            // 120 ms of real time outlasts the 0.05 s mark; afterwards the remaining time is 0,
            // not negative.
            System.Threading.Thread.Sleep(120);
            Assert.False(shortMark.isActive);
            Assert.Equal(0.0, shortMark.GetTimeToFinishD());
        }
    }
}
