using ArabesquePattern;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

// In order to load the result of this wizard, you will also need to
// add the output bin/ folder of this project to the list of loaded
// folder in Grasshopper.
// You can use the _GrasshopperDeveloperSettings Rhino command for that.

namespace Parakeet
{
    /// <summary>
    /// Pattern H: each cell edge yields a three-point stroke. It runs from a point Factor along the
    /// edge, through a point Factor along the spoke from the edge start to the center, and ends at
    /// the center.
    /// </summary>
    public class GeometricPattern08 : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public GeometricPattern08()
          : base("Pattern Genotype H", "PatternGenH",
              "a Method of Generating Patterns on Custom Cells (Hint: Works Best with Cells from Parakeet’s “Tiling” Category)  \n \n" + "[Based on Jane Doe’s Dissertation "
              + "[See https://profile.example/in/janedoe/ or patterns.example/blog], Shared under Creative Common License “Attribution-ShareAlike” (CC BY-SA)]",
              "Parakeet", "Pattern Generation")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Base Polylines", "B", "Base Polylines (Cells)", GH_ParamAccess.item);
            // Factor is a line parameter: 0 is the start of each line and 1 its end. Values
            // outside 0..1 are not clamped, so the points extrapolate beyond the line.
            pManager.AddNumberParameter("Factor", "F", "Normalized Genotype Factor (a Number between 0~1)", GH_ParamAccess.item, 0.5);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddCurveParameter("Pattern", "P", "Geometric Pattern", GH_ParamAccess.list);
  
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(Grasshopper.Kernel.IGH_DataAccess DA)
        {
            //**** CHEKCING T I M E  L I C E N S E
            Time LicenseKey = new Time();
            bool Passed = LicenseKey.TimeChecking();
            if (!Passed)
            {
                this.AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Warning, LicenseKey.GetMessage());
                return;
            }

            Curve[] Cell = new Curve[1];
            double Factor = 0.5;

            if (!DA.GetData(0, ref Cell[0])) return;
            if (!DA.GetData(1, ref Factor)) return;


            Polyline CellPolyline;
            // The cell must be convertible to a polyline, else a warning ends the solve; the
            // segments and center below come from this polyline.
            if (!Cell[0].TryGetPolyline(out CellPolyline)) { this.AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Warning, "Base Polygon Should Be a Polyline"); return; }

            List<Polyline> BasePattern2cellPly = new List<Polyline>();
            List<Line> CellLines = new List<Line>();
            // GetSegments gives one line per edge, and for a closed cell that includes the closing
            // edge. Each edge's From is the vertex where that edge starts.
            CellLines.AddRange(CellPolyline.GetSegments());
            // This is the center of the polyline's vertices, not the area centroid. Every stroke
            // converges here.
            Point3d CenterPoint = CellPolyline.CenterPoint();

            // One stroke is added per edge, so a square gives four strokes and a hexagon six.
            for (int k = 0; k < CellLines.Count; k++)
            {
                // Example: edge (0,0)-(1,0), center (0.5,0.5), Factor 0.5 gives (0.5,0),
                // (0.25,0.25), (0.5,0.5). With Factor 0 the stroke collapses toward the edge
                // start.
                Point3d[] BasePatternPts2 = new Point3d[3]
                {
                    CellLines[k].PointAt(Factor),
                    new Line(CellLines[k].From, CenterPoint).PointAt(Factor),
                    CenterPoint
                };

                BasePattern2cellPly.Add(new Polyline(BasePatternPts2));
            }

            // Strokes are output in edge order, one polyline per edge.
            DA.SetDataList(0, BasePattern2cellPly);

        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.PG_VIII;
            }
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.tertiary; }
        }
        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary> 
        public override Guid ComponentGuid
        {
            // Saved definitions find the component by this GUID, so changing it breaks existing
            // files.
            get { return new Guid("a048d7f3-f1e5-4cac-b3ca-0731fcf542e7"); }
        }
    }
}
