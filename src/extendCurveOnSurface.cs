/*
 * Extends a curve at both ends along a surface and outputs the extended curve.
 */
using Grasshopper.Kernel;
using System;

namespace Parakeet
{
  public class extendCurveOnSurface : GH_Component
  {
    public extendCurveOnSurface()
      : base("Extend on surface", "Extend Cr", "Extends a curve on a surface", "Parakeet", "Curve")
    {
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddCurveParameter("Curve", "C", "Curve to extend", GH_ParamAccess.item);
      pManager.AddSurfaceParameter("Surface", "S", "Surface for extend operation", GH_ParamAccess.item);
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddCurveParameter("Curve", "C", "Resulting extention", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      // Solving stops with the error message from Time whenever its check fails, before any input
      // is read.
      ArabesquePattern.Time time = new ArabesquePattern.Time();
      if (!time.TimeChecking())
      {
        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, time.GetMessage());
        return;
      }
      Rhino.Geometry.Curve cr = null;
      Rhino.Geometry.Surface srf = null;

      if (!DA.GetData(0, ref cr)) return;
      if (!DA.GetData(1, ref srf)) return;
      // ExtendOnSurface returns null when the extension fails, and that null is set as the output
      // item.
      Rhino.Geometry.Curve cr2 = cr.ExtendOnSurface(Rhino.Geometry.CurveEnd.Both, srf);
      DA.SetData(0, cr2);
    }

    protected override System.Drawing.Bitmap Icon
    {
      get { return Properties.Resources.extendonsurface24; }
    }

    public override GH_Exposure Exposure => GH_Exposure.primary;
    public override Guid ComponentGuid
    {
      get { return new Guid("A790A224-9F5A-4A7F-B9A8-D1F78C8AD7D0"); }
    }
  }
}
