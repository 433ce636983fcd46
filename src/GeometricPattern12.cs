using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;

namespace Parakeet
{
    /// <summary>
    /// Each edge midpoint is rotated and scaled toward the centre; the moved point is joined to the
    /// centre, the midpoint and the edge end.
    /// </summary>
    public class GeometricPattern12 : GH_Component
    {
        public GeometricPattern12()
          : base("Pattern Genotype L (PT)", "PatternGenL (PT)", "a Method of Generating Patterns on Custom Cells (Hint: Works Best with Cells from Parakeet’s “Tiling” Category) | This Genotype returens Pentognal Tilings (Known as Pentagonal Tilings of Type 4 and 5)  \n \n [Based on Jordan Reyes’s Dissertation [See https://profile.example/jordanreyes/ or patternlab.example/blog], Shared under Creative Common License “Attribution-ShareAlike” (CC BY-SA)]", "Parakeet", "Pattern Generation")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Base Polylines", "B", "Base Polylines (Cells)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Rotation Factor", "R", "Normalized Genotype Factor (a Number between 0~1)", GH_ParamAccess.item, 0.05);
            pManager.AddNumberParameter("Scale Factor", "S", "Normalized Genotype Factor (a Number between 0~1)", GH_ParamAccess.item, 0.8);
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
            double G = 0.5;

            if (!DA.GetData(0, ref B[0])) { return; }
            if (!DA.GetData(1, ref F)) { return; }
            if (!DA.GetData(2, ref G)) { return; }

            Polyline poly;
            if (!B[0].TryGetPolyline(out poly)) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Base Polygon Should Be a Polyline"); return; }

            Point3d centerPt = poly.CenterPoint();

            List<Line> LineList = new List<Line>();
            List<Line> tempLineList = new List<Line>();

            LineList.AddRange(poly.GetSegments());
            Plane plane;
            // This uses the plane of the input curve; its return value is ignored.
            B[0].TryGetPlane(out plane);

            // R is a fraction of a full turn: 0.05 gives 18 degrees, and 1 gives a full 360
            // degrees, the same as 0.
            Transform rotTrans = Transform.Rotation((Math.PI * 2) * F, plane.ZAxis, centerPt);
            // S below 1 pulls the point toward the centre, so 0.8 keeps it at 80 percent of the
            // midpoint's distance. Scaling is applied after rotation, about the same centre.
            Transform scaleTrans = Transform.Scale(centerPt, G);

            // Creates the pattern
            for (int i = 0; i < LineList.Count; i++)
            {
                Point3d PT = (LineList[i].From + LineList[i].To) / 2;
                // Point3d is a struct, so rotPT is an independent copy and PT stays on the edge.
                Point3d rotPT = PT;
                rotPT.Transform(rotTrans);
                rotPT.Transform(scaleTrans);
                tempLineList.Add(new Line(centerPt, rotPT));
                tempLineList.Add(new Line(rotPT, PT));
                // Only the To end is joined. The From end receives its joining line from the
                // previous edge's midpoint arms, in order around the loop.
                tempLineList.Add(new Line(rotPT, LineList[i].To));
            }
            DA.SetDataList(0, tempLineList);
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
            get { return (Properties.Resources.GenotypeT4_5); }
        }


        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("7ec3478b-ac82-48d3-978c-990ef06f91d5"); }
        }
    }
}
