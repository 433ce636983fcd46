using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;

namespace Parakeet
{
    /// <summary>
    /// Rotates each edge about its start point by up to 45 degrees and trims each rotated ray where
    /// it meets a neighbouring ray, giving a pinwheel.
    /// </summary>
    public class GeometricPattern11 : GH_Component
    { 
        public GeometricPattern11()
          : base("Pattern Genotype K", "PatternGenK", "a Method of Generating Patterns on Custom Cells (Hint: Works Best with Cells from Parakeet’s “Tiling” Category)  \n \n [Based on Jordan Reyes’s Dissertation [See https://profile.example/jordanreyes/ or patternlab.example/blog], Shared under Creative Common License “Attribution-ShareAlike” (CC BY-SA)]", "Parakeet", "Pattern Generation")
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
            if (!B[0].TryGetPolyline(out poly)) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Base Polygon Should Be a Polyline"); return; }

            List<Vector3d> firstvecList = new List<Vector3d>();
            List<Vector3d> resultvecList = new List<Vector3d>();
            List<Line> LineList = new List<Line>();
            List<Line> copedlineList = new List<Line>();
            List<Line> resultList = new List<Line>();
            
            LineList.AddRange(poly.GetSegments());

            Plane plane;
            // The plane normal is the rotation axis. The return value is ignored, so a non-planar
            // cell keeps the default plane.
            poly.ToPolylineCurve().TryGetPlane(out plane);


            foreach (Line tempLine in LineList)
            {
                firstvecList.Add(tempLine.To - tempLine.From);
            }
            foreach (Vector3d tempVec in firstvecList)
            {
                // F * 0.25 * PI maps 0..1 to 0..45 degrees, so F = 0.5 gives 22.5 degrees.
                tempVec.Rotate(F * 0.25 * Math.PI, plane.ZAxis);
                resultvecList.Add(tempVec);
            }
            for (int j = 0; j < LineList.Count; j++)
            {
                // Each ray starts at its edge's From vertex and has the full edge length before
                // trimming.
                copedlineList.Add(new Line(LineList[j].From, LineList[j].From + resultvecList[j]));
            }
            // The first two rays are appended again so that index i + 1 stays valid when i reaches
            // LineList.Count.
            copedlineList.Add(copedlineList[0]);
            copedlineList.Add(copedlineList[1]);
            // Starting at 1 keeps i - 1 valid. Index Count repeats ray 0, so every edge gets
            // exactly one trimmed ray.
            for (int i = 1; i < LineList.Count + 1; i++)
            {
                double tempNum1;
                double tempNum2;
                double tempNum3;
                // Lines are treated as infinite (finiteSegments false), so the parameters may fall
                // outside 0..1. tempNum3 receives the other line's parameter and is ignored.
                Rhino.Geometry.Intersect.Intersection.LineLine(copedlineList[i], copedlineList[i + 1], out tempNum1, out tempNum3, 0.01, false);
                Rhino.Geometry.Intersect.Intersection.LineLine(copedlineList[i], copedlineList[i - 1], out tempNum2, out tempNum3, 0.01, false);
                // The larger parameter is kept, so the ray stops at whichever neighbour it meets
                // farther along.
                if (tempNum1 > tempNum2)
                {
                    resultList.Add(new Line(copedlineList[i].From, copedlineList[i].PointAt(tempNum1)));
                }
                else
                {
                    resultList.Add(new Line(copedlineList[i].From, copedlineList[i].PointAt(tempNum2)));
                }
            }
            DA.SetDataList(0, resultList);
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
            get { return (Properties.Resources.PG_XI); }
        }


        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("4dea5d66-c771-4ef4-9286-88106197e232"); }
        }
    }
}
