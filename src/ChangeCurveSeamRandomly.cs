/*
 * Moves the seam of each input curve to a randomly chosen Greville point. One Random seeded from
 * the input is used, so the same seed and curve order give the same seams.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Parakeet
{
    public class ChangeCurveSeamRandomly : GH_Component
    {
        public ChangeCurveSeamRandomly()
          : base("Random Seam", "Random Seam",
              "Randomly adjusts the seam of given curves (and Polylines)",
              "Parakeet", "Curve")
        {
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Curves", "C", "Curves to be adjusted", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Seed", "S", "Seed of random engine", GH_ParamAccess.item, 5);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddCurveParameter("Curves", "C", "Adjusted curves", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            ArabesquePattern.Time Time = new ArabesquePattern.Time();
            if (!Time.TimeChecking())
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, Time.GetMessage());
                return;
            }
            var sCurves = new List<Curve>();
            int infSeed = 20;
            if (!DA.GetDataList(0, sCurves)) return;
            if (!DA.GetData(1, ref infSeed)) return;
            Random rnd = new Random(infSeed);
            List<Curve> rCurves = new List<Curve>();
            foreach (Curve sCurve in sCurves)
            {
                List<Point3d> pts = new List<Point3d>();
                // Greville points come from the NURBS form, giving one candidate per control
                // point.
                pts.AddRange(sCurve.ToNurbsCurve().GrevillePoints());
                int cnt = pts.Count;
                // Next(cnt - 1) returns an index from 0 to cnt - 2. For a curve with 5 Greville
                // points, that is 0 to 3.
                int x = rnd.Next(cnt - 1);
                double newPar;
                // A Greville point need not lie on the curve, so the parameter of the closest
                // curve point becomes the new seam.
                sCurve.ClosestPoint(pts[x], out newPar);
                // The seam change is applied to the input curve object itself, which is then added
                // to the output.
                sCurve.ChangeClosedCurveSeam(newPar);
                rCurves.Add(sCurve);
            }
            DA.SetDataList(0, rCurves);
        }
        protected override System.Drawing.Bitmap Icon =>
             Properties.Resources.seam;
        public override GH_Exposure Exposure
            => GH_Exposure.secondary;
        public override Guid ComponentGuid => new Guid("6b5f7575-f4a1-4f00-ad0f-71b1975e8163");
    }
}
