/*
 * Generates a plain grid of brick cells on a surface as a Grasshopper component. SolveInstance
 * reads the surface, the U and V counts and the offset distance. It sets the surface domains to
 * the unit square and samples a (U + 1) by (V + 1) grid of points. Each four neighbouring samples
 * become one closed polyline. When the distance is positive each polyline is offset in its own
 * plane; otherwise the polylines are output unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Rhino.Geometry;
namespace Parakeet
{
    public class Brick03 : GH_Component
    {
        public Brick03() : base("Brick Type C", "Brick C", "Creates Bricks as closed polylines (Cell) on a Surface", "Parakeet", "Tiling") { }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddSurfaceParameter("Base Surface", "S", "Base Surface", GH_ParamAccess.item);
            pManager.AddIntegerParameter("U Count", "U", "Number of repetitions in Base surface U direction", GH_ParamAccess.item, 8);
            pManager.AddIntegerParameter("V Count", "V", "Number of repetitions in Base surface V direction", GH_ParamAccess.item, 20);
            pManager.AddNumberParameter("Offset Distance", "D", "Offset Distance", GH_ParamAccess.item, 0.0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddCurveParameter("Bricks", "B", "Bricks as cell", GH_ParamAccess.list); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            ArabesquePattern.Time time = new ArabesquePattern.Time();
            // When the time check fails, the component shows the warning and sets no output at
            // all.
            if (!time.TimeChecking()) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, time.GetMessage()); return; }
            List<Curve> C = new List<Curve>();
            Surface[] S = new Surface[1] { null };
            int U = 10, V = 10;
            double D = 0.5;
            // Each failed read returns before any output is set, so generation only runs once all
            // four values have been read in.
            if (!DA.GetData(0, ref S[0])) return;
            if (!DA.GetData(1, ref U)) return;
            if (!DA.GetData(2, ref V)) return;
            if (!DA.GetData(3, ref D)) return;
            // A zero count would make 1.0 / U infinite in the sampling loops and a negative one
            // would step away from 1, so such counts or a missing surface skip generation and
            // output an empty list.
            if (!(U <= 0 || V <= 0 || S[0] == null))
            {
                Interval U_dom = new Interval(0, 1), V_dom = new Interval(0, 1);
                List<Polyline> Bricks = new List<Polyline>() { };
                List<Curve> Offsets = new List<Curve>() { }, O = new List<Curve>() { }, Output = new List<Curve>() { };
                // Setting both domains to 0..1 lets the sampling loops use the same parameter
                // range on any surface, whatever its own domain was.
                S[0].SetDomain(0, U_dom); S[0].SetDomain(1, V_dom);
                // The array has one slot per direction beyond the U + 1 samples (u = 0 .. 1). For
                // U = 8 there are 9 samples in a 10-wide array.
                Point3d[,] P = new Point3d[U + 2, V + 2];
                int I = 0;
                // The bound half a step past 1 keeps the last parameter near 1 despite rounding in
                // the repeated additions.
                for (double u = 0; u < 1 + 0.5 / U; u += 1.0 / U)
                {
                    int J = 0;
                    for (double v = 0; v < 1 + 0.5 / V; v += 1.0 / V) { P[I, J] = S[0].PointAt(u, v); J++; }
                    I++;
                }
                Point3d[] A = new Point3d[5];
                // Cells are built row by row along V, so the output holds all U cells of row 0,
                // then row 1, and so on. That is U * V bricks; the defaults U = 8 and V = 20 give
                // 160.
                for (int v = 0; v + 1 <= V; v++)
                    for (int u = 0; u + 1 <= U; u++)
                    {
                        // The fifth vertex repeats the first, which closes the polyline.
                        A[0] = P[u, v]; A[1] = P[u + 1, v]; A[2] = P[u + 1, v + 1]; A[3] = P[u, v + 1]; A[4] = P[u, v];
                        Bricks.Add(new Polyline(A));
                    }
                // The offset plane passes through the brick's center, with the surface normal at
                // the nearest surface point as its axis; the distance is -D and the tolerance
                // 0.01. A null offset becomes an empty array, so that brick adds nothing. Offsets
                // is cleared after every brick, so JoinCurves only joins that brick's pieces.
                if (D > 0) { foreach (var item in Bricks) { double A1, B1; S[0].ClosestPoint(item.CenterPoint(), out A1, out B1); Offsets.AddRange(item.ToPolylineCurve().Offset(new Plane(item.CenterPoint(), S[0].NormalAt(A1, B1)), -1 * D, 0.01, CurveOffsetCornerStyle.None) ?? new Curve[0]); O.AddRange(Curve.JoinCurves(Offsets)); Offsets.Clear(); } C = O; }
                else { foreach (var item in Bricks) { Output.Add(item.ToPolylineCurve()); } C = Output; }
            }
            DA.SetDataList(0, C);
        }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources._00_br3; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        /// <summary>
        /// Grasshopper matches saved instances to the component by this GUID, so it must stay
        /// fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("c8b67fea-2a4b-4a8b-91b0-4b644a18c8b6"); } }
    }
}
