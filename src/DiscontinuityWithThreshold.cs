/*
 * Reports the points and parameters where a curve's tangent turns by more than an angle threshold.
 * GetKinkPointsWithEnds first compares the tangents across the seam of a closed curve. It then
 * walks every G1 break that Rhino finds and keeps those whose tangent angle exceeds the threshold.
 * SolveInstance outputs the two parallel lists that this method fills.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using ArabesquePattern;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;
using Grasshopper.Kernel.Data;

namespace Parakeet
{
  public class DiscontinuityWithThreshold : GH_Component
  {
    public DiscontinuityWithThreshold()
      : base("Discontinuity With Threshold", "Discontinuity+", "Finds angular discontinuities (G1 kinks) along a curve using a specified angle threshold.", "Parakeet", "Curve")
    {
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddCurveParameter("Curve", "C", "Curve to analyze", GH_ParamAccess.item);
      pManager.AddNumberParameter("Angle Threshold", "T", "Angular threshold (in degrees) for kink detection", GH_ParamAccess.item, 10);

    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddPointParameter("Points", "P", "Points at angular discontinuities (kinks)", GH_ParamAccess.list);
      pManager.AddNumberParameter("Parameters", "t", "Curve parameters at discontinuities", GH_ParamAccess.list);

    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      Curve curve = null;
      double tol = 10;

      if (!DA.GetData(0, ref curve)) return;
      if (!DA.GetData(1, ref tol)) return;

      // Run the kink point function
      GetKinkPointsWithEnds(curve, tol, out List<Point3d> points, out List<double> parameters);

      DA.SetDataList(0, points);
      DA.SetDataList(1, parameters);
    }
    public static void GetKinkPointsWithEnds(Curve curve, double angleToleranceDegrees, out List<Point3d> points, out List<double> parameters)
    {
      points = new List<Point3d>();
      parameters = new List<double>();

      // A null or invalid curve gives two empty lists rather than an error.
      if (curve == null || !curve.IsValid) return;

      double t0 = curve.Domain.T0;
      double t1 = curve.Domain.T1;
      double t = t0;
      // The threshold is given in degrees: the default of 10 becomes about 0.1745 rad, so a square
      // corner at π/2 ≈ 1.571 is kept.
      double thresholdRad = RhinoMath.ToRadians(angleToleranceDegrees);
      // Tangents are sampled one millionth of the domain length on each side of a break, so each
      // side of the break gives its own tangent.
      double delta = (t1 - t0) * 1e-6;

      // Check for angle discontinuity across the seam (if closed)
      if (curve.IsClosed)
      {
        // For a closed curve the seam is checked separately, and a kink there is reported with
        // parameter t0.
        Vector3d tangentEnd = curve.TangentAt(t1 - delta);
        Vector3d tangentStart = curve.TangentAt(t0 + delta);

        double seamAngle = Vector3d.VectorAngle(tangentEnd, tangentStart);
        if (seamAngle > thresholdRad)
        {
          points.Add(curve.PointAtStart);
          parameters.Add(t0);
        }
      }

      // Find all internal discontinuities
      while (curve.GetNextDiscontinuity(Continuity.G1_continuous, t, t1, out double kinkParam))
      {
        Vector3d before = curve.TangentAt(kinkParam - delta);
        Vector3d after = curve.TangentAt(kinkParam + delta);

        double angle = Vector3d.VectorAngle(before, after);
        // Breaks whose turn is at or below the threshold are skipped but still advance t.
        if (angle > thresholdRad)
        {
          points.Add(curve.PointAt(kinkParam));
          parameters.Add(kinkParam);
        }

        // Starting the next search from this break keeps the loop moving forward until no break
        // remains before t1.
        t = kinkParam;
      }
    }


    protected override System.Drawing.Bitmap Icon
    {
      get { return Properties.Resources.disconplus; }
    }

    public override GH_Exposure Exposure => GH_Exposure.secondary;
    public override Guid ComponentGuid
    {
      get { return new Guid("7A8DC49C-7E9E-4175-8775-E5B9D373C28C"); }
    }
  }
}
