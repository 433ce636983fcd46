using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;

namespace Parakeet
{
    /// <summary>
    /// Like the single-direction arm pattern, but odd edges mirror their start point, so
    /// neighbouring arms lean in opposite directions.
    /// </summary>
    public class GeometricPattern07 : GH_Component
    {
        public GeometricPattern07()
          : base("Pattern Genotype G", "PatternGenG", "a Method of Generating Patterns on Custom Cells (Hint: Works Best with Cells from Parakeet’s “Tiling” Category)", "Parakeet", "Pattern Generation")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Base Polylines", "B", "Base Polylines (Cells)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Factor", "F", "Normalized Genotype Factor (a Number between 0~1)", GH_ParamAccess.item, 0.5);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddCurveParameter("Pattern", "P", "Geometric Pattern", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            ArabesquePattern.Time tS = new ArabesquePattern.Time();
            if (!tS.TimeChecking())
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, tS.GetMessage());
                return;
            }

            Curve[] B = new Curve[1];
            double F = 0.5;

            if (!DA.GetData(0, ref B[0])) { return; }
            if (!DA.GetData(1, ref F)) { return; }

            Polyline poly;
            // A curve that is not a polyline gets a warning and no output.
            if (!B[0].TryGetPolyline(out poly)) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Base Polygon Should Be a Polyline"); return; }

            List<Polyline> curveList = new List<Polyline>();

            List<Line> LineList = new List<Line>();

            LineList.AddRange(poly.GetSegments());

            Point3d centerPt = poly.CenterPoint();

            // Creates the pattern
            for (int i = 0; i < LineList.Count; i += 2)
            {
                Point3d[] genoPts = new Point3d[3];
                genoPts[0] = LineList[i].PointAt(F / 2);
                genoPts[1] = new Line(LineList[i].PointAt(0.5), centerPt).PointAt(1 - F);
                genoPts[2] = centerPt;
                curveList.Add(new Polyline(genoPts));
            }
            // Odd-indexed edges use 1 - F / 2, the mirror point measured from the To end; with F =
            // 0.5 that is 0.75 along. The output lists all even arms first, then all odd ones, so
            // it is not in edge order.
            for (int i = 1; i < LineList.Count; i += 2)
            {
                Point3d[] genoPts = new Point3d[3];
                genoPts[0] = LineList[i].PointAt(1 - F / 2);
                // 1 - F along the midpoint-to-centre line: F = 0 reaches the centre, and F = 1
                // stays at the edge midpoint.
                genoPts[1] = new Line(LineList[i].PointAt(0.5), centerPt).PointAt(1 - F);
                genoPts[2] = centerPt;
                curveList.Add(new Polyline(genoPts));
            }

            DA.SetDataList(0, curveList);
        }

        /// <summary>
        /// The Exposure property controls where in the panel a component icon 
        /// will appear. There are seven possible locations (primary to septenary), 
        /// each of which can be combined with the GH_Exposure.obscure flag, which 
        /// ensures the component will only be visible on panel dropdowns.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.tertiary; }
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// You can add image files to your project resources and access them like this:
        /// return Resources.IconForThisComponent;
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get { return (Properties.Resources.PG_VII); }
        }


        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("3ee82b19-2e49-414b-b87d-a89c34a36533"); }
        }
    }
}
