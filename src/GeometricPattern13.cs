using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;

namespace Parakeet
{
    /// <summary>
    /// Splits a cell with an even number of edges into closed pentagon-like pieces, one for each
    /// pair of edges, fanned from the centre.
    /// </summary>
    public class GeometricPattern13 : GH_Component
    {
        public GeometricPattern13()
          : base("Pattern Genotype M (PT)", "PatternGenM (PT)", "a Method of Generating Patterns on Custom Cells (Hint: Works Best with Cells from Parakeet’s “Tiling” Category) | This Genotype returens Pentognal Tilings (Known as Pentagonal Tilings of Type 3) \n \n [Based on Jordan Reyes’s Dissertation [See https://profile.example/jordanreyes/ or patternlab.example/blog], Shared under Creative Common License “Attribution-ShareAlike” (CC BY-SA)]", "Parakeet", "Pattern Generation")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Base Polylines", "B", "Base Polylines (Cells)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Rotation Factor", "R", "Normalized Genotype Factor (a Number between 0~1)", GH_ParamAccess.item, 0.3);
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
            // This 0.25 only applies if the input is missing; the input's own default of 0.3
            // normally replaces it.
            double F = 0.25;

            if (!DA.GetData(0, ref B[0])) { return; }
            if (!DA.GetData(1, ref F)) { return; }

            Polyline poly;
            if (!B[0].TryGetPolyline(out poly)) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Base Polygon Should Be a Polyline"); return; }

            Point3d centerPt = poly.CenterPoint();
            List<Line> tempLine = new List<Line>();
            List<Polyline> tempPoly = new List<Polyline>();
            Point3d[] lesPts = new Point3d[6];


            tempLine.AddRange(poly.GetSegments());
            // For an odd edge count nothing is output and no warning is posted.
            if (tempLine.Count % 2 == 0)
            {
                // The first edge is appended again so that tempLine[i + 1] exists for the last
                // pair, closing the ring.
                tempLine.Add(tempLine[0]);

                // Creates the pattern
                for (int i = 1; i < tempLine.Count; i+= 2)
                {
                    // The centre is the first and last point, so each Polyline is closed: centre,
                    // point at F on the previous edge, edge i's two ends, point at F on the next
                    // edge.
                    lesPts[0] = centerPt;
                    lesPts[1] = tempLine[i - 1].PointAt(F);
                    lesPts[2] = tempLine[i].From;
                    lesPts[3] = tempLine[i].To;
                    lesPts[4] = tempLine[i + 1].PointAt(F);
                    lesPts[5] = centerPt;
                    tempPoly.Add(new Polyline(lesPts));
                }
                DA.SetDataList(0, tempPoly);
            }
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
            get { return (Properties.Resources.GenotypeT3); }
        }


        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("6bf1f834-19a4-4907-9f4e-1070b1807cd5"); }
        }
    }
}
