// A plain stand-in for RhinoCommon, the SDK of the Rhino CAD program, which no registry serves:
// lines, intervals, planes and the angle helper, with real behaviour for the members that run;
// see the README.
using System;

namespace Rhino
{
  public static class RhinoMath
  {
    public static double ToRadians(double degrees) => degrees * Math.PI / 180.0;
  }
}

namespace Rhino.Geometry
{
  public partial struct Line
  {
    public Line(Point3d from, Point3d to)
    {
      From = from;
      To = to;
    }

    public Point3d From { get; set; }
    public Point3d To { get; set; }

    /// <summary>The point at t, from 0 at From to 1 at To.</summary>
    public Point3d PointAt(double t) => From + (To - From) * t;

    public override string ToString() => From + "," + To;
  }

  public struct Interval
  {
    public Interval(double t0, double t1)
    {
      T0 = t0;
      T1 = t1;
    }

    public double T0 { get; set; }
    public double T1 { get; set; }
  }

  public partial struct Plane
  {
    /// <summary>The plane through origin whose X axis points at xPoint and whose Y axis leans to yPoint.</summary>
    public Plane(Point3d origin, Point3d xPoint, Point3d yPoint)
    {
      Vector3d x = xPoint - origin;
      x /= x.Length;
      Vector3d z = Vector3d.CrossProduct(x, yPoint - origin);
      z /= z.Length;
      Origin = origin;
      XAxis = x;
      YAxis = Vector3d.CrossProduct(z, x);
      ZAxis = z;
    }

    public Point3d Origin { get; set; }
    public Vector3d XAxis { get; set; }
    public Vector3d YAxis { get; set; }
    public Vector3d ZAxis { get; set; }

    public static Plane WorldXY => new Plane(Point3d.Origin, new Point3d(1, 0, 0), new Point3d(0, 1, 0));

    public override string ToString() => "Origin=" + Origin + " XAxis=" + XAxis + " YAxis=" + YAxis + " ZAxis=" + ZAxis;
  }
}
