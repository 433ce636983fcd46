// A small working replacement for Accord's KD-tree (Accord.Collections), which no registry serves:
// a k-d tree of points that carry a value each, with a k-nearest search. It holds only the members
// that the plug-in calls and is written from those calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Accord.Collections
{
  public static class KDTree
  {
    /// <summary>Builds a balanced tree of the points, point i carrying values[i].</summary>
    public static KDTree<T> FromData<T>(double[][] points, T[] values)
    {
      return new KDTree<T>(points, values);
    }
  }

  public class KDTreeNode<T>
  {
    public double[] Position;
    public T Value;
    public int Axis;
    public KDTreeNode<T> Left;
    public KDTreeNode<T> Right;
  }

  /// <summary>A node found by a search and its distance to the searched position.</summary>
  public struct KDTreeNeighbor<T>
  {
    public KDTreeNode<T> Node;
    public double Distance;
  }

  public class KDTree<T>
  {
    private readonly KDTreeNode<T> root;

    public KDTree(double[][] points, T[] values)
    {
      int[] order = Enumerable.Range(0, points.Length).ToArray();
      root = Build(points, values, order, 0, points.Length, 0);
    }

    private static KDTreeNode<T> Build(double[][] points, T[] values, int[] order, int start, int end, int depth)
    {
      if (start >= end) return null;
      int axis = depth % points[order[start]].Length;
      Array.Sort(order, start, end - start, Comparer<int>.Create((a, b) => points[a][axis].CompareTo(points[b][axis])));
      int median = (start + end) / 2;
      return new KDTreeNode<T>
      {
        Position = points[order[median]],
        Value = values[order[median]],
        Axis = axis,
        Left = Build(points, values, order, start, median, depth + 1),
        Right = Build(points, values, order, median + 1, end, depth + 1)
      };
    }

    /// <summary>
    /// Returns at most <paramref name="neighbors"/> nodes nearest to the position, nearest first;
    /// all of them when the tree holds fewer.
    /// </summary>
    public List<KDTreeNeighbor<T>> Nearest(double[] position, int neighbors)
    {
      var found = new List<KDTreeNeighbor<T>>();
      if (neighbors > 0) Search(root, position, neighbors, found);
      return found;
    }

    private static void Search(KDTreeNode<T> node, double[] position, int neighbors, List<KDTreeNeighbor<T>> found)
    {
      if (node == null) return;
      double distance = Math.Sqrt(node.Position.Select((x, i) => (x - position[i]) * (x - position[i])).Sum());
      if (found.Count < neighbors || distance < found[found.Count - 1].Distance)
      {
        int at = found.FindIndex(f => f.Distance > distance);
        found.Insert(at < 0 ? found.Count : at, new KDTreeNeighbor<T> { Node = node, Distance = distance });
        if (found.Count > neighbors) found.RemoveAt(found.Count - 1);
      }
      double side = position[node.Axis] - node.Position[node.Axis];
      Search(side < 0 ? node.Left : node.Right, position, neighbors, found);
      // The far side can only hold a nearer point when the splitting plane is nearer than the
      // farthest point kept.
      if (found.Count < neighbors || Math.Abs(side) < found[found.Count - 1].Distance)
        Search(side < 0 ? node.Right : node.Left, position, neighbors, found);
    }
  }
}
