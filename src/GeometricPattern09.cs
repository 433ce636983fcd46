using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;

namespace Parakeet
{
    /// <summary>
    /// Joins each edge to the edge directly opposite it, so the cell must have an even number of
    /// segments.
    /// </summary>
    public class GeometricPattern09 : GH_Component
    {
        public GeometricPattern09()
          : base("Pattern Genotype I", "PatternGenI", "a Method of Generating Patterns on Custom Cells (Hint: Works Best with Cells from Parakeet’s “Tiling” Category)", "Parakeet", "Pattern Generation")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Base Polylines", "B", "Base Polylines (Cells)", GH_ParamAccess.item);
            // This default of 0.2 overrides the 0.5 set on the local variable whenever the input
            // is left unconnected.
            pManager.AddNumberParameter("Factor", "F", "Normalized Genotype Factor (a Number between 0~1)", GH_ParamAccess.item, 0.2);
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

            // Checks the number of edges
            List<Line> LineList = new List<Line>();
            List<Line> resultList = new List<Line>();

            LineList.AddRange(poly.GetSegments());

            // Opposite edges exist only for an even count. For an odd count the warning is posted
            // and an empty list is still output.
            if (LineList.Count % 2 == 0)
            {

                // Creates the pattern
                for (int i = 0; i < LineList.Count / 2; i++)
                {
                    // Both ends use the same parameter F. Opposite edges run in opposite
                    // directions around the loop, so the line crosses the cell rather than running
                    // parallel to an edge.
                    resultList.Add(new Line(LineList[i].PointAt(F), LineList[i + LineList.Count / 2].PointAt(F)));
                }
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Number of Base Polygon's Segments Should be Even (4 or higher)");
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
            get { return (Properties.Resources.PG_IX); }
        }


        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("6a52feee-4250-44f0-894b-5e16e4b17d7b"); }
        }
    }
}
