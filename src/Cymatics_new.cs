/*
 * Builds a Chladni-style nodal pattern by sampling the height field cos(Nπu)cos(Mπv) −
 * cos(Mπu)cos(Nπv) over a square plate. A NURBS surface is fitted through the samples and
 * intersected with the flat plate, so the output curves trace where the height is zero. Nothing is
 * output unless N, M and Length are all positive.
 */
using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Collections.Generic;

namespace Parakeet
{
  public class Cymatics_new : GH_Component
  {
    public Cymatics_new()
      : base("Cymatic Pattern ", "Cymatics", "[Experimental Component] Creates Cymatic patterns (Also Known as Chladni Plates; https://monoskop.org/Ernst_Chladni) Note: ‘N’ and ‘M’ Numbers should have different values", "Parakeet", "Pattern Generation")
    {
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddIntegerParameter("N", "N", "‘N’ Factor", GH_ParamAccess.item, 50);
      pManager.AddIntegerParameter("M", "M", "‘M’ Factor", GH_ParamAccess.item, 20);
      pManager.AddNumberParameter("Length", "L", "Length of the Plate", GH_ParamAccess.item, 100);
      pManager.AddNumberParameter("Tolerance", "T", "Tolerance", GH_ParamAccess.item, 0.01);
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddCurveParameter("Cymatics", "C", "Cymatic Pattern", GH_ParamAccess.list);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      ArabesquePattern.Time time = new ArabesquePattern.Time();
      if (!time.TimeChecking())
      {
        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, time.GetMessage());
        return;
      }
      int N = 1;
      int M = 1;
      double Length = 100;
      double Tol = 0.01;
      // A missing input ends the solve with no output.
      if (!DA.GetData(0, ref N)) { return; }
      if (!DA.GetData(1, ref M)) { return; }
      if (!DA.GetData(2, ref Length)) { return; }
      if (!DA.GetData(3, ref Tol)) { return; }
      // When N equals M the two products are the same, so every height is zero and the sampled
      // surface lies in the plate itself.
      if (N > 0 && M > 0 && Length > 0)
      {
        List<Point3d> pts = new List<Point3d>();
        int uc = 20;
        double dl = 1.0 / uc;
        int si = 0;
        // u and v run over a unit square centred on zero and are scaled by Length, so a Length of
        // 100 gives a plate from -50 to 50 on X and Y.
        for (double u = -0.5; u < 0.5; u += dl)
        {
          si++;
          for (double v = -0.5; v < 0.5; v += dl)
          {
            // The factor of 1000 only scales the heights and does not move where they are zero. At
            // u = v = 0 both products equal 1, so the centre always lies on a zero line.
            pts.Add(new Point3d(u * Length, v * Length, 1000 * (Math.Cos(N * Math.PI * u) * Math.Cos(M * Math.PI * v) - Math.Cos(M * Math.PI * u) * Math.Cos(N * Math.PI * v))));
          }
        }
        // The height field samples a 20 by 20 grid over u and v in [-0.5, 0.5); si counts the rows
        // so the surface is built as si by si points, as both loops take the same step dl.
        Brep brp = NurbsSurface.CreateFromPoints(pts, si, si, 3, 3).ToBrep();
        // The plate is the z = 0 square with corners at ±Length/2, which matches the sampled
        // extent.
        Brep plate = NurbsSurface.CreateFromCorners(Point3d.Origin + new Vector3d(-Length * 0.5, -Length * 0.5, 0), Point3d.Origin + new Vector3d(Length * 0.5, -Length * 0.5, 0), Point3d.Origin + new Vector3d(Length * 0.5, Length * 0.5, 0), Point3d.Origin + new Vector3d(-Length * 0.5, Length * 0.5, 0)).ToBrep();
        Curve[] inter;
        Point3d[] pint;
        // Tol is passed as the intersection tolerance; only the returned curves are used, and the
        // intersection points are ignored.
        Rhino.Geometry.Intersect.Intersection.BrepBrep(plate, brp, Tol, out inter, out pint);
        DA.SetDataList(0, inter);
        return;
      }
    }
    protected override System.Drawing.Bitmap Icon
    {
      get { return Properties.Resources._00_cyma; }
    }
    public override Guid ComponentGuid
    {
      get { return new Guid("123f2016-8b00-4de3-99fa-137de8c0a41c"); }
    }
  }
}
