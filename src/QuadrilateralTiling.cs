/*
 * Tiles the plane with any four-sided closed polyline, using 180 degree turns about edge
 * midpoints. SolveInstance checks the input curve, then builds three turned copies: about the
 * midpoint of edge 2, about the midpoint of edge 1, and the second copy turned again about its own
 * edge 0. The four curves form one cell, which is shifted over a U by V grid by two vectors
 * derived from those copies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Rhino.Geometry;

using Grasshopper.Kernel;

namespace Parakeet
{
    public class Quadrilateraltiling : GH_Component
    {
        public Quadrilateraltiling()
            : base("Quadrilateral Tiling", "QuadTiling",
                "Generates a Tiling (Grid) based on any irregular/regular Quadrilateral Curve (any Closed Polyline with 4 points and 4 edges)",
                "Parakeet", "Tiling")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Based Curve", "C", "Quadrilateral Base Curve (any Closed Polyline with 4 points and 4 edges)", GH_ParamAccess.item);
            pManager.AddIntegerParameter("U Count", "U", "Number of repetitions in  U direction", GH_ParamAccess.item,5);
            pManager.AddIntegerParameter("V Count", "V", "Number of repetitions in  V direction", GH_ParamAccess.item,5);

        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddCurveParameter("Quadrilateral Tiling", "QT", "Quadrilateral Tiling", GH_ParamAccess.list);
           
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // If the time check fails, the error is reported and no tiling is produced.
            ArabesquePattern.Time time = new ArabesquePattern.Time();
            if (!time.TimeChecking())
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, time.GetMessage());
                return;
            }


            Curve[] baseCurve = new Curve[1];
            int  countU = 5, countV = 5;





            // The one-element array receives the input curve.
            if (!DA.GetData(0, ref baseCurve[0])) return;
            if (!DA.GetData(1, ref countU)) return;
            if (!DA.GetData(2, ref countV)) return;

            Polyline baseCurvePoly;
            // The result flag is ignored; a failed conversion is caught below by the null check.
            baseCurve[0].TryGetPolyline(out baseCurvePoly);
            Polyline rotatedCurvePoly1, rotatedCurvePoly2;

            List<Curve> baseTiled = new List<Curve>();

            // A closed four-point polyline stores five points and so has four segments. Any other
            // shape gets only a warning and no output.
            if (baseCurvePoly != null && baseCurvePoly.GetSegments().Length == 4)
            {
                Line[] baseCurveSegments = baseCurvePoly.GetSegments();

                Plane basePlane;
                // Only the plane normal is used, as the axis for every half-turn.
                baseCurve[0].TryGetPlane(out basePlane);

                Curve rotatedCurve1 = baseCurve[0].DuplicateCurve();

                // A half-turn about an edge midpoint swaps that edge's endpoints, so the copy
                // shares edge 2 exactly with the original.
                rotatedCurve1.Rotate(Math.PI, basePlane.Normal, baseCurveSegments[2].PointAt(0.5));

                rotatedCurve1.TryGetPolyline(out rotatedCurvePoly1);
                Line[] rotatedCurvePoly1Segments = rotatedCurvePoly1.GetSegments();

                Curve rotatedCurve2 = baseCurve[0].DuplicateCurve();

                rotatedCurve2.Rotate(Math.PI, basePlane.Normal, baseCurveSegments[1].PointAt(0.5));

                rotatedCurve2.TryGetPolyline(out rotatedCurvePoly2);
                Line[] rotatedCurvePoly2Segments = rotatedCurvePoly2.GetSegments();


                Curve rotatedCurve3 = rotatedCurve2.DuplicateCurve();

                // The segment indices of rotatedCurve2 keep the original vertex order, so segment
                // 0 is the turned copy of edge 0.
                rotatedCurve3.Rotate(Math.PI, basePlane.Normal, rotatedCurvePoly2Segments[0].PointAt(0.5));




                // For vertices P0 to P3 these work out to P2+P3-P1-P0 and P1+P2-P3-P0. For a unit
                // square (0,0),(1,0),(1,1),(0,1), U is (0,2) and V is (2,0), so each 2 by 2 cell
                // holds four quads.
                Vector3d extendVecU = rotatedCurvePoly1Segments[0].To - baseCurveSegments[0].From;
                Vector3d extendVecV = rotatedCurvePoly2Segments[2].To - baseCurveSegments[0].From;

                // i counts U steps and e counts V steps. The output has 4 * countU * countV curves
                // and is empty if either count is zero or negative.
                for (int i = 0; i < countU; i++)
                {
                    for (int e = 0; e < countV; e++)
                    {
                        Vector3d moveVec = (extendVecU * i) + (extendVecV * e);

                        Curve tiledCurveMain = baseCurve[0].DuplicateCurve();
                        Curve tiledCurveMain1 = rotatedCurve1.DuplicateCurve();
                        Curve tiledCurveMain2 = rotatedCurve2.DuplicateCurve();
                        Curve tiledCurveMain3 = rotatedCurve3.DuplicateCurve();


                        tiledCurveMain.Translate(moveVec);
                        tiledCurveMain1.Translate(moveVec);
                        tiledCurveMain2.Translate(moveVec);
                        tiledCurveMain3.Translate(moveVec);

                        baseTiled.Add(tiledCurveMain);
                        baseTiled.Add(tiledCurveMain1);
                        baseTiled.Add(tiledCurveMain2);
                        baseTiled.Add(tiledCurveMain3);


                    }
                }
                DA.SetDataList(0, baseTiled);
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Base Polygon Should Exactly Have 4 Points and 4 Edges");

            }







        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.quad_NEW;
            }
        }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.quarternary;
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("6e9ad513-b26f-415f-b281-c49512c23a58"); }
        }


    }
}
