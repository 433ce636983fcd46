// A plain stand-in for RhinoCommon, the SDK of the Rhino CAD program, which no registry serves:
// curves. A polyline curve has real behaviour for what Discontinuity+ and GetKinkPoints run;
// every other member belongs to code behind the expired licence and is not supported; see the README.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
  public enum Continuity { G1_continuous }

  public partial class Curve
  {
    public virtual bool IsValid => throw new NotSupportedException();
    public virtual Interval Domain => throw new NotSupportedException();
    public virtual bool IsClosed => throw new NotSupportedException();
    public Point3d PointAtStart => PointAt(Domain.T0);
    public Point3d PointAtEnd => PointAt(Domain.T1);
    public virtual Point3d PointAt(double t) => throw new NotSupportedException();
    /// <summary>The unit tangent at t.</summary>
    public virtual Vector3d TangentAt(double t) => throw new NotSupportedException();
    /// <summary>Finds the first parameter strictly between t0 and t1 where the curve has a break of the given continuity.</summary>
    public virtual bool GetNextDiscontinuity(Continuity continuityType, double t0, double t1, out double t) => throw new NotSupportedException();
  }

  /// <summary>A curve through points; parameter i lies at point i.</summary>
  public class PolylineCurve : Curve
  {
    /// <summary>Directions that differ by no more than this angle (radians) make no kink.</summary>
    private const double AngleTolerance = Math.PI / 180;

    private readonly List<Point3d> points;

    public PolylineCurve(IEnumerable<Point3d> points)
    {
      this.points = points.ToList();
    }

    public override bool IsValid => points.Any(p => !p.Equals(points[0]));
    public override Interval Domain => new Interval(0, points.Count - 1);
    public override bool IsClosed => points.Count > 0 && points[0].Equals(points[points.Count - 1]);

    public override Point3d PointAt(double t)
    {
      int i = Segment(t);
      return i < 0 ? points[0] : new Line(points[i], points[i + 1]).PointAt(Math.Max(0, Math.Min(t, Domain.T1)) - i);
    }

    public override Vector3d TangentAt(double t)
    {
      int i = Segment(t);
      return i < 0 ? new Vector3d() : Direction(i);
    }

    public override bool GetNextDiscontinuity(Continuity continuityType, double t0, double t1, out double t)
    {
      for (int i = (int)Math.Floor(t0) + 1; i < t1 && i < points.Count - 1; i++)
      {
        if (i > 0 && Vector3d.VectorAngle(Direction(i - 1), Direction(i)) > AngleTolerance)
        {
          t = i;
          return true;
        }
      }
      t = t1;
      return false;
    }

    /// <summary>The segment that holds t: i runs from point i to point i+1; -1 when there is none.</summary>
    private int Segment(double t)
    {
      return Math.Max(Math.Min((int)Math.Floor(t), points.Count - 2), points.Count > 1 ? 0 : -1);
    }

    private Vector3d Direction(int i)
    {
      Vector3d d = points[i + 1] - points[i];
      return d / d.Length;
    }
  }
}
