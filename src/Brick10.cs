/*
 * Covers a surface with a staircase pattern of brick outlines split between two outputs.
 * SolveInstance sets the input surface's domains to 0 to 1 in both directions and samples a (U+1)
 * by (V+1) grid of surface points. It then builds each brick as a closed five-point polyline whose
 * corners are grid points. Vertical bricks one cell wide and two tall, plus some edge pieces, go
 * to one list. Horizontal bricks two wide and one tall, plus single-cell fillers, go to the other.
 * Separate passes handle the region below the grid diagonal, the region above it, and the surface
 * edges. When the offset distance is positive, each brick is offset in its local tangent plane
 * before output.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Parakeet
{
    public class Brick10 : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the Brick10 class.
        /// </summary>
        public Brick10()
          : base("Brick Type J", "Brick J",
              "Creates Bricks as closed polylines (Cell) on a Surface",
              "Parakeet", "Tiling")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Only the surface has no default. The counts default to 20 and the offset to 0, and
            // an offset of 0 leaves the bricks unoffset.
            pManager.AddSurfaceParameter("Base Surface", "S", "Base Surface", GH_ParamAccess.item);
            pManager.AddIntegerParameter("U Count", "U", "Number of repetitions in Base surface U direction", GH_ParamAccess.item, 20);
            pManager.AddIntegerParameter("V Count", "V", "Number of repetitions in Base surface V direction", GH_ParamAccess.item, 20);
            pManager.AddNumberParameter("Offset Distance", "D", "Offset Distance", GH_ParamAccess.item, 0);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Output 0 receives the list built as Div1Plus and output 1 the list built as Div1Neg.
            pManager.AddCurveParameter("Bricks1", "B1", "Bricks as cell", GH_ParamAccess.list);
            pManager.AddCurveParameter("Bricks2", "B1", "Bricks as cell", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // When TimeChecking returns false, the solve ends here with GetMessage shown as a
            // warning, so no output is set.
            ArabesquePattern.Time Time = new ArabesquePattern.Time();
            if (!Time.TimeChecking())
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, Time.GetMessage());
                return;
            }
            List<Curve> BricksDiv1;
            List<Curve> BricksDiv2;
            Surface[] srfBase = new Surface[1];
            int U = 10;
            int V = 10;
            double distance = 0.5;
            // Any input that cannot be read ends the solve with no output. The local defaults
            // above are replaced by each successful read.
            if (!DA.GetData(0, ref srfBase[0])) return;
            if (!DA.GetData(1, ref U)) return;
            if (!DA.GetData(2, ref V)) return;
            if (!DA.GetData(3, ref distance)) return;

            // Counts are raised to at least 2, so each direction has at least three grid points
            // and a two-cell brick fits. An input of 1 or a negative count becomes 2.
            if (V <= 2) { V = 2; }
            if (U <= 2) { U = 2; }

            Interval domU = new Interval(0, 1);
            Interval domV = new Interval(0, 1);

            List<Polyline> Div1Plus = new List<Polyline>();
            List<Polyline> Div1Neg = new List<Polyline>();
            List<Curve> Div1PlusU = new List<Curve>();
            List<Curve> Div1PlusV = new List<Curve>();
            List<Curve> Div1NegU = new List<Curve>();
            List<Curve> Div1NegV = new List<Curve>();

            // Setting both domains to 0 to 1 lets the sampling loops step by 1/U and 1/V and reach
            // the surface ends, whatever the surface's own parameter ranges were.
            srfBase[0].SetDomain(0, domU);
            srfBase[0].SetDomain(1, domV);

            // The grid is indexed [u step, v step]; each loop below runs U+1 (or V+1) times, and
            // the array keeps one extra row and column of slack.
            Point3d[,] basePts = new Point3d[U + 2, V + 2];
            int i = 0;
            // The bound half a step past 1 keeps the last sample at u = 1 despite rounding in the
            // repeated 1.0 / U sums; with U = 20 that gives 21 samples, indices 0 to 20.
            for (double u = 0; u < 1 + 0.5 / U; u += 1.0 / U)
            {
                // j restarts for every u step, so basePts[i, j] holds the point at u = i/U, v =
                // j/V.
                int j = 0;
                for (double v = 0; v < 1 + 0.5 / V; v += 1.0 / V)
                {
                    basePts[i, j] = srfBase[0].PointAt(u, v);
                    j++;
                }
                i++;
            }

            // This buffer is refilled for every brick. Its fifth point repeats the first, so each
            // polyline is closed.
            Point3d[] tempPts1 = new Point3d[5];

            #region Div 1
            // Vertical bricks below the diagonal: row z spans v = z to z + 2, and its bricks start
            // at column x + z for x = 0, 4, 8 and so on. Each row therefore shifts one cell right,
            // forming diagonal bands four cells apart. With U = 20, row 0 uses columns 0, 4, 8, 12
            // and 16, and row 1 uses 1, 5, 9, 13 and 17.
            for (int z = 0; z + 2 <= V; z++)
            {
                for (int x = 0; x + z < U; x += 4)
                {
                    tempPts1[0] = basePts[x + z, z];
                    tempPts1[1] = basePts[x + z + 1, z];
                    tempPts1[2] = basePts[x + z + 1, z + 2];
                    tempPts1[3] = basePts[x + z, z + 2];
                    tempPts1[4] = basePts[x + z, z];
                    Div1Plus.Add(new Polyline(tempPts1));

                    // Along the bottom edge, a single cell at columns x + 3 to x + 4 and rows 0 to
                    // 1 is added. The check x + 3 < U keeps its far side at column U or below.
                    if (z == 0 && x + z + 3 < U)
                    {
                        tempPts1[0] = basePts[x + z + 3, z];
                        tempPts1[1] = basePts[x + z + 4, z];
                        tempPts1[2] = basePts[x + z + 4, z + 1];
                        tempPts1[3] = basePts[x + z + 3, z + 1];
                        tempPts1[4] = basePts[x + z + 3, z];
                        Div1Plus.Add(new Polyline(tempPts1));
                    }

                    // In the last row that still fits a vertical brick (z = V - 2), a single cell
                    // one column to the right, in rows V - 1 to V, is added along the top edge.
                    if (z + 2 == V && x + z + 1 < U)
                    {
                        tempPts1[0] = basePts[x + z + 1, z + 1];
                        tempPts1[1] = basePts[x + z + 2, z + 1];
                        tempPts1[2] = basePts[x + z + 2, z + 2];
                        tempPts1[3] = basePts[x + z + 1, z + 2];
                        tempPts1[4] = basePts[x + z + 1, z + 1];
                        Div1Plus.Add(new Polyline(tempPts1));
                    }
                }
            }

            // Horizontal bricks below the diagonal: every row z from 0 to V - 1 gets two-cell
            // bricks starting one column after each vertical band, at column x + z + 1.
            for (int z = 0; z <= V - 1; z++)
            {
                for (int x = 0; x + 1 + z < U; x += 4)
                {
                    // A full brick is placed while its far side x + z + 3 stays within U.
                    // Otherwise x + z + 2 equals U and only one cell fits. With U = 20 and row 18,
                    // the brick starting at column 19 would end at 21, so only columns 19 to 20
                    // are used.
                    if (x + 2 + z < U)
                    {
                        tempPts1[0] = basePts[x + 1 + z, z];
                        tempPts1[1] = basePts[x + 3 + z, z];
                        tempPts1[2] = basePts[x + 3 + z, z + 1];
                        tempPts1[3] = basePts[x + 1 + z, z + 1];
                        tempPts1[4] = basePts[x + 1 + z, z];
                        Div1Neg.Add(new Polyline(tempPts1));
                    }
                    if (x + 2 + z >= U)
                    {
                        tempPts1[0] = basePts[x + 1 + z, z];
                        tempPts1[1] = basePts[x + 2 + z, z];
                        tempPts1[2] = basePts[x + 2 + z, z + 1];
                        tempPts1[3] = basePts[x + 1 + z, z + 1];
                        tempPts1[4] = basePts[x + 1 + z, z];
                        Div1Neg.Add(new Polyline(tempPts1));
                    }
                }
            }

            //edges
            for (int x = 0; x <= U; x++)
            {
                // With 3 or 4 rows, the z loop below never runs at column 0, so this single cell
                // at columns 0 to 1 and rows 2 to 3 is added on its own.
                if (x == 0 && V <= 4 && V > 2)
                {
                    tempPts1[0] = basePts[0, 2];
                    tempPts1[1] = basePts[1, 2];
                    tempPts1[2] = basePts[1, 3];
                    tempPts1[3] = basePts[0, 3];
                    tempPts1[4] = basePts[0, 2];
                    Div1Neg.Add(new Polyline(tempPts1));
                }
                // Above the diagonal, vertical bricks in column x start at v = z + x for z = 4, 8
                // and so on, giving bands along v - u = 4, 8, and so on. With V = 20, column 0
                // gets bricks from rows 4, 8, 12 and 16, and column 1 from rows 5, 9, 13 and 17.
                for (int z = 4; z + x < V; z += 4)
                {
                    //side of edges of the base surface (right side facing V axis    
                    if (x + 1 <= U && z + x + 1 < V)
                    {
                        tempPts1[0] = basePts[x, z + x];
                        tempPts1[1] = basePts[x + 1, z + x];
                        tempPts1[2] = basePts[x + 1, z + 2 + x];
                        tempPts1[3] = basePts[x, z + 2 + x];
                        tempPts1[4] = basePts[x, z + x];
                        Div1Plus.Add(new Polyline(tempPts1));
                    }
                    if (x + 1 <= U && z + x + 1 == V)
                    {
                        // When only one row remains below the v edge (z + x + 1 equals V), the
                        // brick is cut to a single cell.
                        tempPts1[0] = basePts[x, z + x];
                        tempPts1[1] = basePts[x + 1, z + x];
                        tempPts1[2] = basePts[x + 1, z + 1 + x];
                        tempPts1[3] = basePts[x, z + 1 + x];
                        tempPts1[4] = basePts[x, z + x];
                        Div1Plus.Add(new Polyline(tempPts1));
                    }
                    //edges of the base surface (left side facing V axis
                    if (x + 2 == U)
                    {
                        // In the column where x + 2 equals U, each band gets a single cell at
                        // columns U - 1 to U, in rows z + x to z + x + 1.
                        tempPts1[0] = basePts[x + 1, z + x];
                        tempPts1[1] = basePts[x + 2, z + x];
                        tempPts1[2] = basePts[x + 2, z + 1 + x];
                        tempPts1[3] = basePts[x + 1, z + 1 + x];
                        tempPts1[4] = basePts[x + 1, z + x];
                        Div1Neg.Add(new Polyline(tempPts1));
                    }
                    // At column 0, a band whose start lies within the top four rows but still
                    // leaves two rows free gets a single cell at rows z + 2 to z + 3.
                    if (x == 0 && z > V - 5 && z + 2 < V)
                    {
                        tempPts1[0] = basePts[0, z + x + 2];
                        tempPts1[1] = basePts[1, z + x + 2];
                        tempPts1[2] = basePts[1, z + 3 + x];
                        tempPts1[3] = basePts[0, z + 3 + x];
                        tempPts1[4] = basePts[0, z + x + 2];
                        Div1Neg.Add(new Polyline(tempPts1));
                    }

                    //corners (left side facing V axis)
                    if (x == 0)
                    {
                        // Each band at column 0 also gets a single cell at rows z - 2 to z - 1.
                        // Because z starts at 4, these row indices are at least 2.
                        tempPts1[0] = basePts[x, z + x - 2];
                        tempPts1[1] = basePts[x + 1, z + x - 2];
                        tempPts1[2] = basePts[x + 1, z + x - 1];
                        tempPts1[3] = basePts[x, z + x - 1];
                        tempPts1[4] = basePts[x, z + x - 2];
                        Div1Neg.Add(new Polyline(tempPts1));
                    }
                }
            }

            // Horizontal bricks above the diagonal sit one row below each band start, spanning
            // rows z + x - 1 to z + x and columns x to x + 2. The loop bounds keep column x + 2 at
            // most U and row z + x at most V.
            for (int x = 0; x + 1 < U; x++)
            {
                for (int z = 4; z + x - 1 < V; z += 4)
                {
                    tempPts1[0] = basePts[x, z + x - 1];
                    tempPts1[1] = basePts[x + 2, z + x - 1];
                    tempPts1[2] = basePts[x + 2, z + x];
                    tempPts1[3] = basePts[x, z + x];
                    tempPts1[4] = basePts[x, z + x - 1];
                    Div1Neg.Add(new Polyline(tempPts1));
                }
            }

            // A positive distance offsets each brick in a plane through its center point. That
            // plane's normal is the surface normal at the closest surface point, and the offset
            // uses tolerance 0.01 with no corner filling. A zero or negative distance outputs the
            // bricks as plain polyline curves.
            if (distance > 0)
            {
                foreach (Polyline div in Div1Plus)
                {
                    double u;
                    double v;
                    srfBase[0].ClosestPoint(div.CenterPoint(), out u, out v);
                    // A null offset result is replaced by an empty array so AddRange does not
                    // throw.
                    Div1PlusU.AddRange(div.ToPolylineCurve().Offset(new Plane(div.CenterPoint(), srfBase[0].NormalAt(u, v)), -1 * distance, 0.01, CurveOffsetCornerStyle.None) ?? new Curve[0]);
                    // The offset pieces of one brick are joined where they meet. The scratch list
                    // is then cleared, so pieces from different bricks are never joined together.
                    Div1PlusV.AddRange(Curve.JoinCurves(Div1PlusU));
                    Div1PlusU.Clear();
                }
                BricksDiv1 = Div1PlusV;
            }
            else
            {
                foreach (Polyline div in Div1Plus)
                {
                    Div1PlusV.Add(div.ToPolylineCurve());
                }
                BricksDiv1 = Div1PlusV;
            }
            DA.SetDataList(0, BricksDiv1);

            if (distance > 0)
            {
                foreach (Polyline div in Div1Neg)
                {
                    double u;
                    double v;
                    srfBase[0].ClosestPoint(div.CenterPoint(), out u, out v);
                    // The second list goes through the same offset and join steps as the first.
                    Div1NegU.AddRange(div.ToPolylineCurve().Offset(new Plane(div.CenterPoint(), srfBase[0].NormalAt(u, v)), -1 * distance, 0.01, CurveOffsetCornerStyle.None) ?? new Curve[0]);
                    Div1NegV.AddRange(Curve.JoinCurves(Div1NegU));
                    Div1NegU.Clear();
                }
                BricksDiv2 = Div1NegV;
            }
            else
            {
                foreach (Polyline div in Div1Neg)
                {
                    Div1NegV.Add(div.ToPolylineCurve());
                }
                BricksDiv2 = Div1NegV;
            }
            DA.SetDataList(1, BricksDiv2);
            #endregion
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources.BrickTypeJ;

        /// <summary>
        /// Places the component in the sixth exposure group of its panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.senary;

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid => new Guid("af5d9b0a-8a3d-4aa4-95de-d66dc8caeeec");
    }
}
