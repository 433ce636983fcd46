/*
 * Solves every licensed component with no inputs and expects the solve to end with the licence
 * message from Time, leaving every output with no branches. Licensed takes all component types the
 * host finds except those in Unlicensed and gives the theory one type name per case. ErrorLevel
 * decides whether the message is read at error or warning level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArabesquePattern;
using Grasshopper.Kernel;
using Xunit;

namespace Parakeet.Tests
{
  public class LicenceTests
  {
    // The components that have no licence check, and those that post its message as an error.
    private static readonly string[] Unlicensed = { nameof(Growth), nameof(DiscontinuityWithThreshold) };
    private static readonly string[] ErrorLevel =
    {
      nameof(ClosestPointKD), nameof(ColorInterpolation), nameof(Cymatics_new), nameof(DeleteFiles), nameof(GeometricPattern17),
      nameof(Pentagonal_Tiling_T9), nameof(Pentagonal_Tiling_T_2B), nameof(Quadrilateraltiling), nameof(extendCurveOnSurface)
    };

    public static IEnumerable<object[]> Licensed =>
      Host.ComponentTypes.Where(t => !Unlicensed.Contains(t.Name)).Select(t => new object[] { t.Name });

    [Fact]
    public void FortyComponentsAreLicensed()
    {
      // The 42 components that LoadTests counts, less the two in Unlicensed, leave 40.
      Assert.Equal(40, Licensed.Count());
    }

    [Theory]
    [MemberData(nameof(Licensed))]
    public void AnExpiredLicenceEndsTheSolveWithItsMessage(string name)
    {
      var component = (GH_Component)Activator.CreateInstance(Host.ComponentTypes.Single(t => t.Name == name));
      component.ComputeData();

      var level = ErrorLevel.Contains(name) ? GH_RuntimeMessageLevel.Error : GH_RuntimeMessageLevel.Warning;
      // Exactly one message is expected at the chosen level.
      Assert.Equal(new[] { new Time().GetMessage() }, component.RuntimeMessages(level));
      Assert.All(component.Params.Output, output => Assert.Equal(0, output.VolatileData.BranchCount));
    }
  }
}
