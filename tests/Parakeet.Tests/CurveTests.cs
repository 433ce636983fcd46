/*
 * Checks the curve components against fixed polylines. DiscontinuityWithThreshold is solved
 * through the test host, and its output 0 (points) and output 1 (curve parameters) are compared
 * with exact lists. GetKinkPoints is called directly.
 */
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using Xunit;

namespace Parakeet.Tests
{
  public class CurveTests
  {
    /// <summary>
    /// Reads the numbers in pairs as x,y points on z = 0. An odd last number is dropped by the
    /// integer division, so five numbers give two points.
    /// </summary>
    private static PolylineCurve Polyline(params double[] xy) =>
      new PolylineCurve(Enumerable.Range(0, xy.Length / 2).Select(i => new Point3d(xy[2 * i], xy[2 * i + 1], 0)));

    [Fact]
    public void DiscontinuityKeepsOnlyKinksAboveTheThreshold()
    {
      // A 90° turn at (10,0) and a turn of about 5° at (10,10).
      var component = Host.Solve<DiscontinuityWithThreshold>(Polyline(0, 0, 10, 0, 10, 10, 10.875, 20), 10.0);

      Assert.Equal(new object[] { new Point3d(10, 0, 0) }, Host.Output(component, 0));
      // A polyline's parameter counts its vertices from 0, so the kink at the second vertex lies
      // at 1.0.
      Assert.Equal(new object[] { 1.0 }, Host.Output(component, 1));
    }

    [Fact]
    public void DiscontinuityOfAClosedCurveIncludesItsSeam()
    {
      // Null leaves the threshold input empty. All four corners come back, including the start,
      // where the closed curve meets itself.
      var component = Host.Solve<DiscontinuityWithThreshold>(Polyline(0, 0, 1, 0, 1, 1, 0, 1, 0, 0), null);

      Assert.Equal(new object[] { new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(1, 1, 0), new Point3d(0, 1, 0) }, Host.Output(component, 0));
      Assert.Equal(new object[] { 0.0, 1.0, 2.0, 3.0 }, Host.Output(component, 1));
    }

    [Fact]
    public void DiscontinuityOfAnInvalidCurveGivesNoPoints()
    {
      // One point gives a polyline with no segment, so it is invalid.
      var component = Host.Solve<DiscontinuityWithThreshold>(Polyline(1, 1), 10.0);

      Assert.Empty(Host.Output(component, 0));
      Assert.Empty(Host.Output(component, 1));
    }

    [Fact]
    public void KinkPointsAreTheStartTheKinksAndTheEnd()
    {
      List<Point3d> points = GeometricPattern17.GetKinkPoints(Polyline(0, 0, 1, 0, 2, 0, 2, 1, 3, 1));

      // The straight pass through (1,0) is left out, so only real turns appear between the ends.
      Assert.Equal(new[] { new Point3d(0, 0, 0), new Point3d(2, 0, 0), new Point3d(2, 1, 0), new Point3d(3, 1, 0) }, points);
    }
  }
}
