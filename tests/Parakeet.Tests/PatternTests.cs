/*
 * Tests the pattern code. Growth is solved on a straight row of four points, and Penrose's helpers
 * are called directly.
 */
using System.Linq;
using Rhino.Geometry;
using Xunit;

namespace Parakeet.Tests
{
  public class PatternTests
  {
    private static readonly Point3d[] Row = { new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(2, 0, 0), new Point3d(3, 0, 0) };

    [Fact]
    public void VenationGivesEachBranchOnce()
    {
      // Inputs fill Growth's inputs in order. With root 0 on a straight row, each neighbouring
      // pair gives exactly one line.
      var component = Host.Solve<Growth>(Row, new[] { 0 }, 2, 1.5, 3);

      Assert.Equal(new object[] { new Line(Row[0], Row[1]), new Line(Row[1], Row[2]), new Line(Row[2], Row[3]) }, Host.Output(component, 0));
    }

    [Fact]
    public void VenationDropsARootOutsideThePoints()
    {
      // Root index 7 lies past the four points, so no lines are made.
      var component = Host.Solve<Growth>(Row, new[] { 7 });

      Assert.Empty(Host.Output(component, 0));
    }

    [Fact]
    public void PenroseDividesByTheGoldenRatioAndSnapsToTheGrid()
    {
      var penrose = new Penrose();

      Point3d phi = penrose.phi(new Point3d(1, 0, 0), Point3d.Origin);
      // Dividing by the golden ratio gives about 0.618034, which is checked to six decimals.
      Assert.Equal(0.618034, phi.X, 6);
      // On a 0.01 grid, 0.4567 becomes 0.46, -1.2349 becomes -1.23, and z = 0.004 becomes 0.
      Assert.Equal(new Point3d(0.46, -1.23, 0), penrose.DigitizePoint(new Point3d(0.4567, -1.2349, 0.004), 0.01));
    }
  }
}
