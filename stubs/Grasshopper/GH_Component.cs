// A plain stand-in for the component base of Grasshopper's kernel (the host that loads the
// plug-in, which no registry serves): a component registers its inputs and outputs when it is
// created, takes values on its inputs, solves once on ComputeData and keeps its outputs and
// runtime messages. Only what the plug-in, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
  public abstract class GH_Component
  {
    private readonly List<KeyValuePair<GH_RuntimeMessageLevel, string>> messages = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();

    protected GH_Component(string name, string nickname, string description, string category, string subCategory)
    {
      Name = name;
      NickName = nickname;
      Description = description;
      Category = category;
      SubCategory = subCategory;
      RegisterInputParams(new GH_InputParamManager(Params.Input));
      RegisterOutputParams(new GH_OutputParamManager(Params.Output));
    }

    public string Name { get; }
    public string NickName { get; }
    public string Description { get; }
    /// <summary>The tab the component appears in.</summary>
    public string Category { get; }
    /// <summary>The panel of the tab.</summary>
    public string SubCategory { get; }
    public GH_ComponentParamServer Params { get; } = new GH_ComponentParamServer();
    public virtual GH_Exposure Exposure => GH_Exposure.primary;
    public abstract Guid ComponentGuid { get; }
    protected virtual Bitmap Icon => null;
    public Bitmap Icon_24x24 => Icon;

    protected abstract void RegisterInputParams(GH_InputParamManager pManager);
    protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
    protected abstract void SolveInstance(IGH_DataAccess DA);

    public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
    {
      messages.Add(new KeyValuePair<GH_RuntimeMessageLevel, string>(level, text));
    }

    public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level)
    {
      return messages.Where(m => m.Key == level).Select(m => m.Value).ToList();
    }

    /// <summary>Clears the messages and outputs, then solves once on the inputs' values.</summary>
    public void ComputeData()
    {
      messages.Clear();
      foreach (var output in Params.Output) output.ClearData();
      // This stub calls SolveInstance once for the whole solve, whereas Grasshopper calls it once
      // for each item or branch that the inputs' access calls for; here an item input yields only
      // its first value to GetData, and every other value it holds goes unread.
      SolveInstance(new DataAccess(Params));
    }

    public class GH_InputParamManager : GH_ParamManager
    {
      internal GH_InputParamManager(List<GH_Param> parameters) : base(parameters) { }

      public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool @default) => Register(name, nickname, description, access, typeof(bool), @default);
      public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int @default) => Register(name, nickname, description, access, typeof(int), @default);
      public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double @default) => Register(name, nickname, description, access, typeof(double), @default);
      public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access, Plane @default) => Register(name, nickname, description, access, typeof(Plane), @default);
      public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access, Point3d @default) => Register(name, nickname, description, access, typeof(Point3d), @default);
      public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, IEnumerable<string> @default) => Register(name, nickname, description, access, typeof(string), @default.ToArray());

      /// <summary>Hides the input's preview; the stand-in draws nothing, so there is nothing to hide.</summary>
      public void HideParameter(int index) { }
    }

    public class GH_OutputParamManager : GH_ParamManager
    {
      internal GH_OutputParamManager(List<GH_Param> parameters) : base(parameters) { }
    }

    /// <summary>Reads the inputs and writes the outputs of one solve.</summary>
    private class DataAccess : IGH_DataAccess
    {
      private readonly GH_ComponentParamServer server;

      public DataAccess(GH_ComponentParamServer server)
      {
        this.server = server;
      }

      public bool GetData<T>(int index, ref T destination)
      {
        object first = Values(server.Input[index]).FirstOrDefault();
        if (first == null || !TryConvert(first, out T value)) return false;
        destination = value;
        return true;
      }

      public bool GetData<T>(string name, ref T destination)
      {
        return GetData(server.Input.FindIndex(p => p.Name == name), ref destination);
      }

      public bool GetDataList<T>(int index, List<T> list)
      {
        var values = Values(server.Input[index]);
        foreach (object item in values)
        {
          if (!TryConvert(item, out T value)) return false;
          list.Add(value);
        }
        return values.Count > 0;
      }

      public bool SetData(int index, object data)
      {
        // Every value goes to branch {0} in this stub, whereas Grasshopper puts it under the path
        // of the inputs of the current iteration.
        server.Output[index].VolatileData.Add(data, new GH_Path(0));
        return true;
      }

      public bool SetDataList(int index, IEnumerable data)
      {
        server.Output[index].VolatileData.AddRange(data.Cast<object>(), new GH_Path(0));
        return true;
      }

      public bool SetDataTree<T>(int index, DataTree<T> tree)
      {
        for (int i = 0; i < tree.BranchCount; i++)
          server.Output[index].VolatileData.AddRange(tree.Branch(i).Cast<object>(), tree.Paths[i]);
        return true;
      }

      /// <summary>The values given to the input, else its defaults.</summary>
      private static List<object> Values(GH_Param input)
      {
        var given = Enumerable.Range(0, input.VolatileData.BranchCount).SelectMany(input.VolatileData.Branch).ToList();
        return given.Count > 0 ? given : input.PersistentData;
      }

      /// <summary>Takes the value as it is, or converts it, as the host turns an integer into a number.</summary>
      private static bool TryConvert<T>(object item, out T value)
      {
        if (item is T same)
        {
          value = same;
          return true;
        }
        try
        {
          value = (T)Convert.ChangeType(item, typeof(T), CultureInfo.InvariantCulture);
          return true;
        }
        catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
        {
          value = default(T);
          return false;
        }
      }
    }
  }

  /// <summary>The inputs and outputs of a component, in the order they were registered.</summary>
  public class GH_ComponentParamServer
  {
    public List<GH_Param> Input { get; } = new List<GH_Param>();
    public List<GH_Param> Output { get; } = new List<GH_Param>();
  }

  /// <summary>One input or output: what it is, its defaults and its current values.</summary>
  public class GH_Param
  {
    internal GH_Param(string name, string nickname, string description, GH_ParamAccess access, Type type, IEnumerable<object> defaults)
    {
      Name = name;
      NickName = nickname;
      Description = description;
      Access = access;
      Type = type;
      PersistentData = defaults.ToList();
    }

    public string Name { get; }
    public string NickName { get; }
    public string Description { get; }
    public GH_ParamAccess Access { get; }
    /// <summary>The kind of data the parameter holds.</summary>
    public Type Type { get; }
    /// <summary>The default values the component gives.</summary>
    public List<object> PersistentData { get; }
    /// <summary>The values given to an input, or set on an output by the last solve.</summary>
    public DataTree<object> VolatileData { get; private set; } = new DataTree<object>();

    public void AddVolatileDataList(GH_Path path, IEnumerable data) => VolatileData.AddRange(data.Cast<object>(), path);

    public void ClearData() => VolatileData = new DataTree<object>();
  }

  /// <summary>Registers a component's parameters; the input manager adds the overloads with defaults.</summary>
  public abstract class GH_ParamManager
  {
    private readonly List<GH_Param> parameters;

    protected GH_ParamManager(List<GH_Param> parameters)
    {
      this.parameters = parameters;
    }

    protected int Register(string name, string nickname, string description, GH_ParamAccess access, Type type, params object[] defaults)
    {
      parameters.Add(new GH_Param(name, nickname, description, access, type, defaults));
      return parameters.Count - 1;
    }

    public int AddBrepParameter(string name, string nickname, string description, GH_ParamAccess access) => Register(name, nickname, description, access, typeof(Brep));
    public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access) => Register(name, nickname, description, access, typeof(Color));
    public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access) => Register(name, nickname, description, access, typeof(Curve));
    public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => Register(name, nickname, description, access, typeof(object));
    public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) => Register(name, nickname, description, access, typeof(int));
    public int AddLineParameter(string name, string nickname, string description, GH_ParamAccess access) => Register(name, nickname, description, access, typeof(Line));
    public int AddMeshParameter(string name, string nickname, string description, GH_ParamAccess access) => Register(name, nickname, description, access, typeof(Mesh));
    public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) => Register(name, nickname, description, access, typeof(double));
    public int AddPathParameter(string name, string nickname, string description, GH_ParamAccess access) => Register(name, nickname, description, access, typeof(GH_Path));
    public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access) => Register(name, nickname, description, access, typeof(Plane));
    public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access) => Register(name, nickname, description, access, typeof(Point3d));
    public int AddSurfaceParameter(string name, string nickname, string description, GH_ParamAccess access) => Register(name, nickname, description, access, typeof(Surface));
    public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) => Register(name, nickname, description, access, typeof(string));
  }
}
