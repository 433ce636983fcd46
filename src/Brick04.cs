/*
 * Generates a staggered brick bond on a surface as a Grasshopper component with two outputs. It
 * sets the surface domains to the unit square and samples the same (U + 1) by (V + 1) grid as the
 * other brick types. It then walks the rows two at a time. Each even row goes to the first output
 * as bricks four cells long. The odd row above it goes to the second output as bricks two cells
 * long, shifted by one cell. Each output is offset or passed through on its own, by the same rule
 * on D.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Rhino.Geometry;
namespace Parakeet
{
    public class Brick04 : GH_Component
    {
        public Brick04() : base("Brick Type D", "Brick D", "Creates Bricks as closed polylines (Cell) on a Surface", "Parakeet", "Tiling") { }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddSurfaceParameter("Base Surface", "S", "Base Surface", GH_ParamAccess.item);
            pManager.AddIntegerParameter("U Count", "U", "Number of repetitions in Base surface U direction", GH_ParamAccess.item, 15);
            pManager.AddIntegerParameter("V Count", "V", "Number of repetitions in Base surface V direction", GH_ParamAccess.item, 15);
            pManager.AddNumberParameter("Offset Distance", "D", "Offset Distance", GH_ParamAccess.item, 0.0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddCurveParameter("Bricks_1", "B1", "Bricks as cell", GH_ParamAccess.list);
            pManager.AddCurveParameter("Bricks_2", "B2", "Bricks as cell", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            ArabesquePattern.Time time = new ArabesquePattern.Time();
            if (!time.TimeChecking()) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, time.GetMessage()); return; }
            List<Curve> C = new List<Curve>(), C1 = new List<Curve>();
            Surface[] S = new Surface[1] { null };
            int U = 10, V = 10;
            double D = 0.5;
            if (!DA.GetData(0, ref S[0])) return;
            if (!DA.GetData(1, ref U)) return;
            if (!DA.GetData(2, ref V)) return;
            if (!DA.GetData(3, ref D)) return;
            if (!(U <= 0 || V <= 0 || S[0] == null))
            {
                Interval U_dom = new Interval(0, 1), V_dom = new Interval(0, 1);
                List<Polyline> Bricks = new List<Polyline>() { }, Bricks1 = new List<Polyline>() { };
                List<Curve> Offsets = new List<Curve>() { }, O = new List<Curve>() { }, Output = new List<Curve>() { }, Offsets1 = new List<Curve>() { }, O1 = new List<Curve>() { }, Output1 = new List<Curve>() { };
                S[0].SetDomain(0, U_dom); S[0].SetDomain(1, V_dom);
                // The U + 2 by V + 2 size covers the largest indices read below: u + 4 reaches at
                // most U, and v + 2 at most V.
                Point3d[,] P = new Point3d[U + 2, V + 2];
                int I = 0;
                for (double u = 0; u < 1 + 0.5 / U; u += 1.0 / U)
                {
                    int J = 0;
                    for (double v = 0; v < 1 + 0.5 / V; v += 1.0 / V) { P[I, J] = S[0].PointAt(u, v); J++; }
                    I++;
                }
                Point3d[] A = new Point3d[5];
                // v steps by 2 because each pass fills row v and then row v + 1.
                for (int v = 0; v + 1 <= V; v += 2)
                {
                    for (int u = 0; u + 1 <= U; u += 4)
                    {
                        // Since u is a multiple of 4, U - u cells remain. When at least four
                        // remain, the brick spans four cells; otherwise it spans the U % 4
                        // leftover cells. For U = 15 the row gets bricks 0-4, 4-8 and 8-12, then a
                        // three-cell brick 12-15.
                        if (u+3<U)
                        {
                            A[0] = P[u, v]; A[1] = P[u + 4, v]; A[2] = P[u + 4, v + 1]; A[3] = P[u, v + 1]; A[4] = P[u, v];
                        }
                        else
                        {
                            A[0] = P[u, v]; A[1] = P[u + U%4, v]; A[2] = P[u + U%4, v + 1]; A[3] = P[u, v + 1]; A[4] = P[u, v];
                        }
                        Bricks.Add(new Polyline(A));
                    }
                    // With an odd V, the last even row has no row above it, so this check skips
                    // the odd row there; it also keeps v + 2 from passing V.
                    if(v+1<V)
                    {
                        // The first brick of the odd row spans only cell 0. This shifts the joints
                        // of this row by one cell against the row below.
                        A[0] = P[0, v + 1]; A[1] = P[1, v + 1]; A[2] = P[1, v + 2]; A[3] = P[0, v + 2]; A[4] = P[0, v + 1];
                        Bricks1.Add(new Polyline(A));
                        // From cell 1 on, the row takes two-cell bricks. When i equals U - 1, only
                        // one cell is left and the last brick covers just that cell. For U = 10
                        // the bricks are 1-3, 3-5, 5-7, 7-9 and 9-10; for U = 15 they end with
                        // 13-15.
                        for (int i = 1; i <= U - 1; i += 2)
                        {
                            if (i<U-1)
                            {
                                A[0] = P[i, v + 1]; A[1] = P[i + 2, v + 1]; A[2] = P[i + 2, v + 2]; A[3] = P[i, v + 2]; A[4] = P[i, v + 1];
                                Bricks1.Add(new Polyline(A));
                            }
                            else
                            {
                                A[0] = P[i, v + 1]; A[1] = P[i + 1, v + 1]; A[2] = P[i + 1, v + 2]; A[3] = P[i, v + 2]; A[4] = P[i, v + 1];
                                Bricks1.Add(new Polyline(A));
                            }
                        }
                    }
                }
                if (D > 0)
                {
                    // Each brick is offset by -D with tolerance 0.01, in a plane through its
                    // center whose normal is the surface normal at the nearest surface point. A
                    // null result adds nothing, and the pieces of each brick are joined before the
                    // list is cleared for the next one.
                    foreach (var item in Bricks) { double A1, B1;S[0].ClosestPoint(item.CenterPoint(), out A1, out B1);Offsets.AddRange(item.ToPolylineCurve().Offset(new Plane(item.CenterPoint(),S[0].NormalAt(A1,B1)), -1 * D, 0.01, CurveOffsetCornerStyle.None) ?? new Curve[0]);O.AddRange(Curve.JoinCurves(Offsets));Offsets.Clear(); }
                    C = O;
                    // Bricks1 goes through the same per-brick offset into its own lists, so the
                    // two outputs never mix.
                    foreach (var item in Bricks1) {double A1, B1;S[0].ClosestPoint(item.CenterPoint(), out A1, out B1);Offsets1.AddRange(item.ToPolylineCurve().Offset(new Plane(item.CenterPoint(), S[0].NormalAt(A1, B1)), -1 * D, 0.01, CurveOffsetCornerStyle.None) ?? new Curve[0]);O1.AddRange(Curve.JoinCurves(Offsets1));Offsets1.Clear(); }
                    C1 = O1;
                }
                else { foreach (var item in Bricks) { Output.Add(item.ToPolylineCurve()); } foreach (var item in Bricks1) { Output1.Add(item.ToPolylineCurve()); } C = Output; C1 = Output1; }
            }
            // When a count is zero or less or the surface is missing, both outputs are set to
            // empty lists.
            DA.SetDataList(0, C);
            DA.SetDataList(1, C1);
        }

        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources._00_br4; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        public override Guid ComponentGuid { get { return new Guid("c4ec091e-2d8a-43d2-b51e-4192fce07377"); } }
    }
}
