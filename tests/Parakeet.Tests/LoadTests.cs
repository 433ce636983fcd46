/*
 * Checks that the library loads: its name, id and version match, all 42 components can be created,
 * each sits in the Parakeet category with an icon, and no two share a ComponentGuid.
 */
using System;
using System.Linq;
using Grasshopper.Kernel;
using Xunit;

namespace Parakeet.Tests
{
  public class LoadTests
  {
    [Fact]
    public void TheHostFindsTheLibraryAndEveryComponent()
    {
      var info = new ParakeetInfo();
      Assert.Equal("Parakeet", info.Name);
      Assert.Equal(new Guid("9185694e-1d26-40b5-8259-73f0e2d013e2"), info.Id);
      Assert.Equal("1.1.0", info.Version);

      var components = Host.ComponentTypes.Select(t => (GH_Component)Activator.CreateInstance(t)).ToList();
      Assert.Equal(42, components.Count);
      Assert.All(components, c =>
      {
        Assert.Equal("Parakeet", c.Category);
        Assert.NotNull(c.Icon_24x24);
      });
      Assert.Equal(components.Count, components.Select(c => c.ComponentGuid).Distinct().Count());
    }
  }
}
