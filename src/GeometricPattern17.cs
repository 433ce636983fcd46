/*
 * Turns a closed cell outline into a pattern by replacing each edge with a polyline drawn between
 * that edge and a smoothed copy of the rest of the cell. The cell is first rebuilt as a polyline
 * through its corners. For every edge, the seam is moved to the edge midpoint and the cell is
 * split near it. The longer piece is smoothed into a degree 2 curve, both pieces are divided into
 * N parts, and paired points are blended by Factor 2. GetKinkPoints supplies the corner points for
 * each rebuild.
 */
using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Parakeet
{
  public class GeometricPattern17 : GH_Component
  {
    public GeometricPattern17()
      : base("Pattern Genotype Q", "PatternGenQ", "a Method of Generating Patterns on Custom Cells (Hint: Works Best with Cells from Parakeet’s “Tiling” Category)  \n \n [Based on Jordan Vale’s Dissertation [See https://profile.example/jvale/ or research.example/blog], Shared under Creative Common License “Attribution-ShareAlike” (CC BY-SA)]", "Parakeet", "Pattern Generation")
    {
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddCurveParameter("Base Polylines", "B", "Base Polylines (Cells)", GH_ParamAccess.item);
      pManager.AddIntegerParameter("Segment Count", "N", "Number of segments to divide curves into.", GH_ParamAccess.item, 4);
      pManager.AddNumberParameter("Factor 1", "F1", "Defines where arcs start forming by shifting the curve midpoint toward endpoints (0 = arcs start at center, 1 = arcs start near ends).", GH_ParamAccess.item, 1.0);
      pManager.AddNumberParameter("Factor 2", "F2", "Defines the arc height by controlling how far points are pulled from the base toward the arc (0 = no height, 1 = full height).", GH_ParamAccess.item, 0.5);
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddCurveParameter("Pattern", "P", "Geometric Pattern", GH_ParamAccess.list);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      ArabesquePattern.Time time = new ArabesquePattern.Time();
      if (!time.TimeChecking())
      {
        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, time.GetMessage());
        return;
      }
      Curve cell = null;
      int segmentCount = 0;
      double factor1 = 0.0, factor2 = 0.0;



      if (!DA.GetData(0, ref cell)) return;
      if (!DA.GetData(1, ref segmentCount)) return;
      if (!DA.GetData(2, ref factor1)) return;
      if (!DA.GetData(3, ref factor2)) return;

      // Nothing is output unless the cell is closed, Factor 1 is within [0,1], N is at least 1 and
      // Factor 2 is positive. Factor 2 has no upper bound, so a value of 2 pushes points twice as
      // far from the base, past the arc.
      if (cell.IsClosed && (factor1 >= 0) && (factor1 <= 1) && (segmentCount >= 1) && (factor2 > 0))
      {
        // Rebuilding at degree 1 through the kink points turns every corner into a segment break,
        // so DuplicateSegments yields one line per edge.
        cell = Curve.CreateControlPointCurve(GetKinkPoints(cell), 1);
        var baseLines = cell.DuplicateSegments();

        //curve fractions
        var finalresult = new List<Curve>();
        foreach (var bl in baseLines)
        {
          var start = bl.PointAtStart;
          var midp = bl.PointAtNormalizedLength(0.5);
          var end = bl.PointAtEnd;
          // endf and startf lie between the edge midpoint and its ends; with factor1 0.5 each
          // sits halfway from the midpoint to an end.
          var endf = (end - midp) * factor1 + midp;
          // For an edge from (0,0) to (10,0) with Factor 1 = 0.6, endf is (8,0) and startf is
          // (2,0).
          var startf = (start - midp) * factor1 + midp;

          double po;
          cell.ClosestPoint(midp, out po);
          // Moving the seam changes cell itself, which later edges reuse; each edge sets the seam
          // again at its own midpoint before using it.
          cell.ChangeClosedCurveSeam(po);
          // With factor1 at 0 both split points fall on the midpoint, so the whole cell is used as
          // a degree 2 curve, its points are pulled toward the midpoint by factor2 and the loop is
          // closed by repeating the first point.
          if (factor1 == 0.0)
          {
            var kp = GetKinkPoints(cell);

            var newCyrc = Curve.CreateControlPointCurve(kp, 2);

            newCyrc.ClosestPoint(midp, out po);
            newCyrc.ChangeClosedCurveSeam(po);
            newCyrc.DivideByCount(segmentCount, true, out Point3d[] newdiv);
            for (int i = 0; i < newdiv.Length; i++) newdiv[i] = (newdiv[i] - midp) * factor2 + midp;
            finalresult.Add(Curve.CreateControlPointCurve(newdiv.Concat(new[] { newdiv[0] }).ToArray(), 1));
          }
          else
          {

            // The split parameters come from the closest points on the cell, so endf and startf
            // need not lie exactly on it.
            cell.ClosestPoint(endf, out double pe);
            cell.ClosestPoint(startf, out double pst);

            var splitted = cell.Split(new double[2] { pe, pst });
            var sortOR = new double[2] { splitted[0].GetLength(), splitted[1].GetLength() };
            // Array.Sort orders the pieces by their lengths, so splitted[0] is the shorter piece
            // and splitted[1] the longer.
            Array.Sort(sortOR, splitted);
            var splitted0 = splitted[1];




            var Kp = GetKinkPoints(splitted0);
            // Using the corners as control points of a degree 2 curve rounds them off, which gives
            // the arc.
            var cyrv = Curve.CreateControlPointCurve(Kp, 2);
            // Reversing sets which end the division starts from; the resulting points are then
            // paired by index with those on the shorter piece.
            cyrv.Reverse();
            cyrv.DivideByCount(segmentCount, true, out Point3d[] parsInt);
            splitted[0].DivideByCount(segmentCount, true, out Point3d[] parsBase);
            // If the two divisions differ in point count, the whole solve returns without output
            // and discards the edges already built.
            if (parsInt.Length != parsBase.Length) return;
            // Each arc point is moved from its base point by factor2; at 1 it stays on the arc, at 0
            // it lands on the base edge.
            for (int i = 0; i < parsBase.Length; i++) parsInt[i] = (parsInt[i] - parsBase[i]) * factor2 + parsBase[i];
            finalresult.Add(Curve.CreateControlPointCurve(parsInt, 1));
          }
        }
        DA.SetDataList(0, finalresult);
      }
    }
    /// <summary>
    /// Collects the start point, the point at each G1 break in order, and the end point. For a
    /// closed curve the first and last points coincide, which closes the polylines built from them.
    /// A null curve gives an empty list.
    /// </summary>
    public static List<Point3d> GetKinkPoints(Curve curve)
    {
      if (curve == null) return new List<Point3d>();

      var points = new List<Point3d>
      {
        curve.PointAtStart
      };

      double t0 = curve.Domain.T0;
      double t1 = curve.Domain.T1;
      double t = t0;

      while (curve.GetNextDiscontinuity(Continuity.G1_continuous, t, t1, out double discontinuityParam))
      {
        points.Add(curve.PointAt(discontinuityParam));
        t = discontinuityParam;
      }
      points.Add(curve.PointAtEnd);

      return points;
    }
    public override GH_Exposure Exposure => GH_Exposure.tertiary;

    protected override System.Drawing.Bitmap Icon
    {
      get { return Properties.Resources.genotypeQ; }
    }

    public override Guid ComponentGuid
    {
      get { return new Guid("C2580AB3-D561-4682-8C6A-2D90EA6E7BAB"); }
    }
  }
}
