using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Parakeet;

namespace Parakeet.Tests
{
  /// <summary>Does the host's part: finds the plug-in's components and solves one on given inputs.</summary>
  internal static class Host
  {
    public static IEnumerable<Type> ComponentTypes =>
      typeof(ParakeetInfo).Assembly.GetTypes().Where(t => typeof(GH_Component).IsAssignableFrom(t) && !t.IsAbstract);

    /// <summary>Gives input i the values inputs[i] (none where it is null), solves once and returns the component.</summary>
    public static T Solve<T>(params object[] inputs) where T : GH_Component, new()
    {
      var component = new T();
      for (int i = 0; i < inputs.Length; i++)
      {
        if (inputs[i] == null) continue;
        var values = inputs[i] as System.Collections.IEnumerable;
        component.Params.Input[i].AddVolatileDataList(new GH_Path(0), values != null && !(inputs[i] is string) ? values : new[] { inputs[i] });
      }
      component.ComputeData();
      return component;
    }

    /// <summary>The values of output i, all branches in order.</summary>
    public static List<object> Output(GH_Component component, int index)
    {
      var tree = component.Params.Output[index].VolatileData;
      return Enumerable.Range(0, tree.BranchCount).SelectMany(tree.Branch).ToList();
    }
  }
}
