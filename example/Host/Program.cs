// The start. A plug-in has no start of its own and no registry serves its host, so this program
// does the host's part: it loads the plug-in, lists its library and components, or creates one
// component, sets its inputs from text, solves it once and prints its messages and outputs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Host
{
  public static class Program
  {
    public static int Main(string[] args)
    {
      // The plug-in is looked for next to the executable, not in the working directory, so the
      // program finds it from any folder; if the file is absent, the load throws and ends the run.
      var plugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Parakeet.dll"));
      // Every concrete GH_Component type is built through its parameterless constructor; both the
      // listing branch and the run branch use this one list.
      var components = plugin.GetTypes()
        .Where(t => typeof(GH_Component).IsAssignableFrom(t) && !t.IsAbstract)
        .Select(t => (GH_Component)Activator.CreateInstance(t))
        .ToList();
      if (args.Length == 0)
      {
        // Single needs exactly one GH_AssemblyInfo type in the plug-in: none or two throw
        // InvalidOperationException.
        var info = (GH_AssemblyInfo)Activator.CreateInstance(plugin.GetTypes().Single(t => typeof(GH_AssemblyInfo).IsAssignableFrom(t)));
        Console.WriteLine($"{info.Name} {info.Version}: {info.Description}");
        Console.WriteLine($"by {info.AuthorName} <{info.AuthorContact}>, id {info.Id}, icon {Size(info.Icon)}");
        Console.WriteLine($"{components.Count} components:");
        // Sorting by subcategory and then by name keeps the listing in the same order from run to
        // run, whatever the order of the types in the assembly.
        foreach (var component in components.OrderBy(c => c.SubCategory).ThenBy(c => c.Name)) List(component);
        return 0;
      }

      // A component matches by full name or nickname; if two share one, the first in type order
      // wins.
      var chosen = components.FirstOrDefault(c => c.Name == args[0] || c.NickName == args[0]);
      if (chosen == null)
      {
        Console.WriteLine($"No component is named {args[0]}.");
        return 1;
      }
      foreach (string arg in args.Skip(1))
      {
        // The count of 2 splits only at the first '=', so "T=a=b" gives nickname T and value
        // "a=b"; text with no '=' gives one part and is rejected below.
        string[] pair = arg.Split(new[] { '=' }, 2);
        var input = chosen.Params.Input.FirstOrDefault(p => p.NickName == pair[0]);
        if (input == null || pair.Length < 2)
        {
          Console.WriteLine($"{chosen.Name} has no input {pair[0]}; give inputs as NICKNAME=value.");
          return 1;
        }
        // Item inputs keep the whole text as one value, so a string may hold ';'. List and tree
        // inputs split on ';', so "1;2;3" becomes three values, all put on branch {0}.
        var values = input.Access == GH_ParamAccess.item ? new[] { pair[1] } : pair[1].Split(';');
        try
        {
          // Each value is trimmed and then read according to the input's Type, so "1; 2" reads
          // like "1;2".
          input.AddVolatileDataList(new Grasshopper.Kernel.Data.GH_Path(0), values.Select(v => Parse(v.Trim(), input.Type)).ToList());
        }
        catch (Exception e) when (e is FormatException || e is NotSupportedException)
        {
          // Only format errors and kinds with no text form are reported here; the program ends
          // with 1 before solving.
          Console.WriteLine($"Input {input.NickName}: {e.Message}");
          return 1;
        }
      }

      // The component solves once with the inputs set above; messages are then printed level by
      // level in enum order: Remark, Warning, Error.
      chosen.ComputeData();
      foreach (GH_RuntimeMessageLevel level in Enum.GetValues(typeof(GH_RuntimeMessageLevel)))
        foreach (string message in chosen.RuntimeMessages(level)) Console.WriteLine($"{level}: {message}");
      foreach (var output in chosen.Params.Output)
      {
        Console.WriteLine($"{output.NickName}:");
        var tree = output.VolatileData;
        for (int i = 0; i < tree.BranchCount; i++)
        {
          // Branch paths are printed only for tree outputs; item and list outputs show just their
          // values.
          if (output.Access == GH_ParamAccess.tree) Console.WriteLine($"  {tree.Paths[i]}");
          // The invariant culture keeps decimals written with '.', matching the form that the
          // inputs are read in.
          foreach (object value in tree.Branch(i)) Console.WriteLine($"    {Convert.ToString(value, CultureInfo.InvariantCulture)}");
        }
      }
      // The result is 0 even when the component reported errors; only bad arguments give 1.
      return 0;
    }

    private static void List(GH_Component component)
    {
      Console.WriteLine($"{component.Category} > {component.SubCategory} > {component.Name} ({component.NickName}), {component.Exposure}, {component.ComponentGuid}, icon {Size(component.Icon_24x24)}");
      foreach (var input in component.Params.Input)
      {
        // Persistent defaults are joined with "; ", the same separator that list inputs are read
        // with.
        string defaults = string.Join("; ", input.PersistentData.Select(d => Convert.ToString(d, CultureInfo.InvariantCulture)));
        Console.WriteLine($"    in  {input.NickName}: {input.Type.Name} {input.Access}{(defaults.Length > 0 ? " = " + defaults : "")}");
      }
      foreach (var output in component.Params.Output)
        Console.WriteLine($"    out {output.NickName}: {output.Type.Name} {output.Access}");
    }

    /// <summary>
    /// An icon that is null prints "none" instead of a size.
    /// </summary>
    private static string Size(Image icon) => icon == null ? "none" : $"{icon.Width}x{icon.Height}";

    /// <summary>Reads one value of the given kind from its text form.</summary>
    private static object Parse(string text, Type type)
    {
      var invariant = CultureInfo.InvariantCulture;
      // The invariant culture reads "1.5" the same on every machine; "1,5" throws FormatException.
      if (type == typeof(double)) return double.Parse(text, invariant);
      if (type == typeof(int)) return int.Parse(text, invariant);
      // bool.Parse ignores case, so "true" and "False" are both accepted.
      if (type == typeof(bool)) return bool.Parse(text);
      if (type == typeof(string)) return text;
      if (type == typeof(Point3d)) return Point(text);
      if (type == typeof(Color))
      {
        // "255,0,0" gives red with full alpha.
        int[] rgb = text.Split(',').Select(c => int.Parse(c, invariant)).ToArray();
        return Color.FromArgb(rgb[0], rgb[1], rgb[2]);
      }
      if (type == typeof(Plane))
      {
        // Only an origin is read: "1,2,3" gives a plane at (1,2,3) whose axes are parallel to
        // world X and Y.
        Point3d origin = Point(text);
        return new Plane(origin, origin + new Vector3d(1, 0, 0), origin + new Vector3d(0, 1, 0));
      }
      if (type == typeof(Curve))
        return new PolylineCurve(text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(Point));
      // Any other input type ends here, and the caller reports this message.
      throw new NotSupportedException($"a {type.Name} has no text form here.");
    }

    private static Point3d Point(string text)
    {
      // "1,2,3" gives (1,2,3); "1,2" has two parts and throws the FormatException below, and a
      // part that is not a number throws from double.Parse.
      double[] xyz = text.Split(',').Select(c => double.Parse(c, CultureInfo.InvariantCulture)).ToArray();
      if (xyz.Length != 3) throw new FormatException($"'{text}' is not a point x,y,z.");
      return new Point3d(xyz[0], xyz[1], xyz[2]);
    }
  }
}
