// A plain stand-in for the data trees of Grasshopper's kernel (the host that loads the plug-in,
// which no registry serves): branches of items, each under a path. Only what the plug-in, the
// example and the tests call.
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Data;

namespace Grasshopper
{
  public class DataTree<T>
  {
    private readonly List<GH_Path> paths = new List<GH_Path>();
    private readonly List<List<T>> branches = new List<List<T>>();

    public int BranchCount => branches.Count;

    public IList<GH_Path> Paths => paths.AsReadOnly();

    public List<T> Branch(int index) => branches[index];

    public void Add(T data, GH_Path path) => EnsurePath(path).Add(data);

    public void AddRange(IEnumerable<T> data, GH_Path path) => EnsurePath(path).AddRange(data);

    private List<T> EnsurePath(GH_Path path)
    {
      int index = paths.IndexOf(path);
      if (index >= 0) return branches[index];
      paths.Add(path);
      branches.Add(new List<T>());
      return branches[branches.Count - 1];
    }
  }
}

namespace Grasshopper.Kernel.Data
{
  /// <summary>The address of a branch, printed like {0;1}.</summary>
  public class GH_Path
  {
    public GH_Path(params int[] indices)
    {
      Indices = indices;
    }

    public int[] Indices { get; }

    public override bool Equals(object obj) => obj is GH_Path other && Indices.SequenceEqual(other.Indices);

    public override int GetHashCode() => Indices.Aggregate(17, (hash, i) => hash * 31 + i);

    public override string ToString() => "{" + string.Join(";", Indices) + "}";
  }
}
