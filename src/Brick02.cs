/*
 * Divides a surface into a grid of uc by vc cells and lays a brick pattern over it, one brick
 * course per grid row; before that, both of the surface's domains are set to 0..1. Even rows
 * mostly alternate three-cell bricks with one-cell squares every four columns. Odd rows open with
 * a one-cell brick, so their squares fall one column further along. Bricks and row-end pieces go
 * to the first output and squares to the second. With a positive offset distance each cell is
 * offset in a plane through its center, using the surface normal there, and the pieces are joined;
 * otherwise the closed polylines are returned unchanged.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Parakeet
{
    public class Brick02 : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public Brick02()
          : base("Brick Type B", "Brick B",
              "Creates Bricks as closed polylines (Cell) on a Surface",
              "Parakeet", "Tiling")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddSurfaceParameter("Base Surface", "S", "Base Surface", GH_ParamAccess.item);
            // U and V default to 20 each and are the grid cell counts along the normalized u and v
            // directions; bricks run three cells long in u.
            pManager.AddIntegerParameter("U Count", "U", "Number of repetitions in Base surface U direction", GH_ParamAccess.item, 20);
            pManager.AddIntegerParameter("V Count", "V", "Number of repetitions in Base surface V direction", GH_ParamAccess.item, 20);
            // The default of zero, or any negative value, skips offsetting and returns the raw
            // cells.
            pManager.AddNumberParameter("Offset Distance", "D", "Offset Distance", GH_ParamAccess.item, 0);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Holds the three-cell bricks and the shorter one- or two-cell pieces that close a row
            // end. It also holds the one-cell piece that opens each odd row.
            pManager.AddCurveParameter("Bricks_1", "B1", "Bricks as cell", GH_ParamAccess.list);
            // Holds the one-cell square pieces placed between the bricks.
            pManager.AddCurveParameter("Bricks_2", "B2", "Bricks as cell", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            ArabesquePattern.Time TC = new ArabesquePattern.Time();
            // If the check returns false, a warning carrying its message is shown and the method
            // returns without setting any output.
            if (TC.TimeChecking() == false)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, TC.GetMessage());
                return;
            }
                List<Curve> B1 = new List<Curve>();
            List<Curve> B2 = new List<Curve>();
            Surface[] BaseSurface = new Surface[1];
            // These starting values are replaced by the input values; if any GetData call fails,
            // the method returns at once with the outputs unset.
            int uc = 10;
            int vc = 10;
            double offd = 0.5;

            if (!DA.GetData(0, ref BaseSurface[0])) return;
            if (!DA.GetData(1, ref uc)) return;
            if (!DA.GetData(2, ref vc)) return;
            if (!DA.GetData(3, ref offd)) return;

            // Zero counts would make the grid step 1/uc or 1/vc divide by zero, and negative ones
            // would step away from 1. In either case, or with no surface, both outputs are set to
            // empty lists.
            if (uc <= 0 || vc <= 0 || BaseSurface[0] == null)
            {
                DA.SetDataList(0, B1);
                DA.SetDataList(1, B2);
                return;
            }

            Interval U = new Interval(0, 1);
            Interval V = new Interval(0, 1);

            List<Polyline> TRPolyBrickLines = new List<Polyline>();
            List<Polyline> SQPolyBrickLines = new List<Polyline>();

            List<Curve> TempB1 = new List<Curve>();
            List<Curve> TempB2 = new List<Curve>();

            List<Curve> OffsetCrvs1 = new List<Curve>();
            List<Curve> OffsetCrvs2 = new List<Curve>();

            // With both domains set to 0..1, the grid loop below can pass the plain fractions i/uc
            // and j/vc as surface parameters.
            BaseSurface[0].SetDomain(0, U);
            BaseSurface[0].SetDomain(1, V);

            // The bound half a step past 1 includes the parameter 1.0 despite accumulated
            // rounding, filling uc+1 by vc+1 of the padded array.
            Point3d[,] BasePts = new Point3d[uc + 2, vc + 2];

            int counter01 = 0;
            for (double i = 0; i < 1 + 0.5 / uc; i = i + 1.0 / uc)
            {
                int counter02 = 0;
                for (double j = 0; j < 1 + 0.5 / vc; j = j + 1.0 / vc)
                {
                    BasePts[counter01, counter02] = BaseSurface[0].PointAt(i, j);
                    counter02++;
                }
                counter01++;
            }

            // Pts holds four corners plus the first corner repeated at the end, so each polyline
            // built from it is closed.
            Point3d[] Pts = new Point3d[5];

            // Each pass handles two grid rows, so j steps by 2. Row j gets an even course only
            // when j+1 <= vc. Row j+1 gets an odd course, spanning up to row j+2, only when j+1 <
            // vc.
            for (int j = 0; j < vc + 1; j = j + 2)
            {
                if (!(j + 1 > vc))
                {
                    // In the even course, each group of four columns starting at i gives a brick
                    // over i..i+3 and a square over i+3..i+4. Example with uc = 8: bricks cover
                    // 0-3 and 4-7, squares cover 3-4 and 7-8.
                    for (int i = 0; i < uc; i = i + 4)
                    {
                        if (i + 3 < uc)
                        {
                            Pts[0] = BasePts[i + 3, j];
                            Pts[1] = BasePts[i + 4, j];
                            Pts[2] = BasePts[i + 4, j + 1];
                            Pts[3] = BasePts[i + 3, j + 1];
                            Pts[4] = BasePts[i + 3, j];
                            SQPolyBrickLines.Add(new Polyline(Pts));
                        }
                        if (i + 3 <= uc)
                        {
                            Pts[0] = BasePts[i, j];
                            Pts[1] = BasePts[i + 3, j];
                            Pts[2] = BasePts[i + 3, j + 1];
                            Pts[3] = BasePts[i, j + 1];
                            Pts[4] = BasePts[i, j];
                            TRPolyBrickLines.Add(new Polyline(Pts));
                        }

                        // Closes the row when fewer than four columns remain from i. Example with
                        // uc = 6: at i = 4 neither test above passes and i == uc-2, so a two-cell
                        // brick covers 4-6. With uc = 5, i == uc-1 and a one-cell brick covers
                        // 4-5.
                        if (i + 4 >= uc && i <= uc + 1)
                        {
                            if(i == uc - 1)
                            {
                                Pts[0] = BasePts[uc - 1, j];
                                Pts[1] = BasePts[uc, j];
                                Pts[2] = BasePts[uc, j + 1];
                                Pts[3] = BasePts[uc - 1, j + 1];
                                Pts[4] = BasePts[uc - 1, j];
                                TRPolyBrickLines.Add(new Polyline(Pts));
                            }
                            else if(i == uc -2)
                            {
                                Pts[0] = BasePts[uc - 2, j];
                                Pts[1] = BasePts[uc, j];
                                Pts[2] = BasePts[uc, j + 1];
                                Pts[3] = BasePts[uc - 2, j + 1];
                                Pts[4] = BasePts[uc - 2, j];
                                TRPolyBrickLines.Add(new Polyline(Pts));
                            }
                        }
                    }
                }

                // The odd course is shifted by one column. A one-cell brick over 0..1 opens it,
                // then groups of four start at i = 1, each with a square over i..i+1 followed by a
                // brick.
                if (j + 1 < vc)
                {
                    Pts[0] = BasePts[0, j + 1];
                    Pts[1] = BasePts[1, j + 1];
                    Pts[2] = BasePts[1, j + 2];
                    Pts[3] = BasePts[0, j + 2];
                    Pts[4] = BasePts[0, j + 1];
                    TRPolyBrickLines.Add(new Polyline(Pts));

                    for(int i = 1; i +1 <= uc; i= i + 4)
                    {
                        Pts[0] = BasePts[i, j + 1];
                        Pts[1] = BasePts[i + 1, j + 1];
                        Pts[2] = BasePts[i + 1, j + 2];
                        Pts[3] = BasePts[i, j + 2];
                        Pts[4] = BasePts[i, j + 1];
                        SQPolyBrickLines.Add(new Polyline(Pts));

                        // The brick after each square is three cells wide while columns remain,
                        // two cells when i+3 equals uc and one cell when i+3 equals uc+1, so the
                        // course ends exactly at column uc. Example with uc = 8: brick 0-1, square
                        // 1-2, brick 2-5, square 5-6, brick 6-8.
                        if(i + 3 < uc)
                        {
                            Pts[0] = BasePts[i + 1, j + 1];
                            Pts[1] = BasePts[i + 4, j + 1];
                            Pts[2] = BasePts[i + 4, j + 2];
                            Pts[3] = BasePts[i + 1, j + 2];
                            Pts[4] = BasePts[i + 1, j + 1];
                            TRPolyBrickLines.Add(new Polyline(Pts));
                        }
                        if(i + 3 == uc)
                        {
                            Pts[0] = BasePts[i + 1, j + 1];
                            Pts[1] = BasePts[i + 3, j + 1];
                            Pts[2] = BasePts[i + 3, j + 2];
                            Pts[3] = BasePts[i + 1, j + 2];
                            Pts[4] = BasePts[i + 1, j + 1];
                            TRPolyBrickLines.Add(new Polyline(Pts));
                        }
                        if (i + 3 == uc + 1)
                        {
                            Pts[0] = BasePts[i + 1, j + 1];
                            Pts[1] = BasePts[i + 2, j + 1];
                            Pts[2] = BasePts[i + 2, j + 2];
                            Pts[3] = BasePts[i + 1, j + 2];
                            Pts[4] = BasePts[i + 1, j + 1];
                            TRPolyBrickLines.Add(new Polyline(Pts));
                        }
                    }
                }
            }
            #region Offset

            if (offd > 0)
            {
                foreach (Polyline p in TRPolyBrickLines)
                {
                    double CPU, CPV;
                    // The surface normal at the point closest to the cell's center sets the offset
                    // plane, so each cell is offset relative to the surface orientation at that
                    // spot.
                    BaseSurface[0].ClosestPoint(p.CenterPoint(), out CPU, out CPV);

                    // The distance is negated and the offset uses tolerance 0.01 with no corner
                    // style. A null result from Offset is replaced by an empty array, so AddRange
                    // always receives a collection.
                    OffsetCrvs1.AddRange
                        (
                        p.ToPolylineCurve()
                        .Offset
                        (
                        new Plane
                        (p.CenterPoint(), BaseSurface[0].NormalAt(CPU, CPV)), -1 * offd, 0.01, CurveOffsetCornerStyle.None
                        ) ?? new Curve[0]
                        );

                    if (OffsetCrvs1 != null)
                    {
                        // One cell can yield several offset pieces; JoinCurves merges them.
                        // Clearing the list afterwards keeps each cell's pieces separate from the
                        // next cell's.
                        TempB1.AddRange(Curve.JoinCurves(OffsetCrvs1));
                        OffsetCrvs1.Clear();
                    }
                }

                // The squares go through the same offset and join steps, collecting into the
                // second output.
                foreach (Polyline p in SQPolyBrickLines)
                {
                    double CPU, CPV;
                    BaseSurface[0].ClosestPoint(p.CenterPoint(), out CPU, out CPV);

                    OffsetCrvs2.AddRange
                        (
                        p.ToPolylineCurve()
                        .Offset
                        (
                        new Plane
                        (p.CenterPoint(), BaseSurface[0].NormalAt(CPU, CPV)), -1 * offd, 0.01, CurveOffsetCornerStyle.None
                        ) ?? new Curve[0]
                        );

                    if (OffsetCrvs2 != null)
                    {
                        TempB2.AddRange(Curve.JoinCurves(OffsetCrvs2));
                        OffsetCrvs2.Clear();
                    }
                }
                B2 = TempB2;
                B1 = TempB1;
            }
            else
            {
                // Without an offset, each polyline becomes a polyline curve with no change in
                // shape.
                foreach (Polyline p in TRPolyBrickLines)
                {
                    TempB1.Add(p.ToPolylineCurve());
                }
                B1 = TempB1;

                foreach (Polyline p in SQPolyBrickLines)
                {
                    TempB2.Add(p.ToPolylineCurve());
                }
                B2 = TempB2;
            }

            #endregion

            DA.SetDataList(0, B1);
            DA.SetDataList(1, B2);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources._00_br2;
            }
        }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.senary;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("d0eff239-aba2-46fe-9b50-7a4d5f6819e1"); }
        }
    }
}
