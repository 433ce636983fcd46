/*
 * Checks the k-nearest search of ClosestPointKD on a five-point cloud: neighbours come nearest
 * first with their cloud indices, and asking for more than the cloud holds gives all five.
 */
using System.Collections.Generic;
using Rhino.Geometry;
using Xunit;

namespace Parakeet.Tests
{
  public class ClosestPointTests
  {
    private static readonly List<Point3d> Cloud = new List<Point3d>
    {
      new Point3d(5, 0, 0), new Point3d(1, 0, 0), new Point3d(0, 3, 0), new Point3d(-2, 0, 0), new Point3d(0, 0, 4)
    };

    [Fact]
    public void ClosestPointsComeNearestFirstWithTheirIndices()
    {
      new ClosestPointKD().ClosestPoints(new List<Point3d> { Point3d.Origin, new Point3d(4, 0, 0) }, Cloud, 2, out var points, out var indices);

      // From the origin, the distances are 5, 1, 3, 2 and 4, so the two nearest are indices 1 and
      // 3; from (4,0,0), index 0 is 1 away and index 1 is 3 away.
      Assert.Equal(new[] { new List<int> { 1, 3 }, new List<int> { 0, 1 } }, indices);
      Assert.Equal(new[] { Cloud[1], Cloud[3] }, points[0]);
    }

    [Fact]
    public void ClosestPointsGiveTheWholeCloudWhenAskedForMore()
    {
      new ClosestPointKD().ClosestPoints(new List<Point3d> { new Point3d(0, 2, 0) }, Cloud, 9, out _, out var indices);

      // From (0,2,0), the distances are 1, √5, √8, √20 and √29, giving the order 2, 1, 3, 4, 0.
      Assert.Equal(new List<int> { 2, 1, 3, 4, 0 }, indices[0]);
    }
  }
}
