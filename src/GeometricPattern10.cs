using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;

namespace Parakeet
{
    /// <summary>
    /// Builds one inset polygon through the point at F on every edge, and outputs it as a single
    /// item, not a list.
    /// </summary>
    public class GeometricPattern10 : GH_Component
    {
        public GeometricPattern10()
          : base("Pattern Genotype J", "PatternGenJ", "a Method of Generating Patterns on Custom Cells (Hint: Works Best with Cells from Parakeet’s “Tiling” Category)", "Parakeet", "Pattern Generation")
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
            pManager.AddCurveParameter("Pattern", "P", "Geometric Pattern", GH_ParamAccess.item);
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
            if (!B[0].TryGetPolyline(out poly)) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Base Polygon Should Be a Polyline"); return; }

            List<Point3d> PointList = new List<Point3d>();
            List<Line> LineList = new List<Line>();
            List<Line> copedlineList = new List<Line>();
            
            LineList.AddRange(poly.GetSegments());
            
            // The segments are appended twice so that index LineList.Count exists, letting the
            // loop close the ring back on the first edge's point.
            copedlineList.AddRange(LineList);
            copedlineList.AddRange(LineList);
            
            // Count + 1 points: for a square this gives points on edges 0,1,2,3,0, so the output
            // polyline is closed.
            for (int i = 0; i < LineList.Count + 1; i++)
            {
                PointList.Add(copedlineList[i].PointAt(F));
            }
            Polyline resultPoly = new Polyline(PointList);
            DA.SetData(0, resultPoly);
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
            get { return (Properties.Resources.PG_X); }
        }


        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("84ba7512-0aea-4db0-8a68-ddb0e930dbc9"); }
        }
    }
}
