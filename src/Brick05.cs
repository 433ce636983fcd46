/*
 * Generates a basket-weave tiling on a surface as a Grasshopper component. It sets the surface
 * domains to the unit square and samples a (U + 1) by (V + 1) grid. It then splits every grid cell
 * into two bricks, alternating the split direction in a checkerboard so that neighbouring cells
 * run crosswise. The bricks are offset in their own planes when D is positive, or output as plain
 * polylines otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Rhino.Geometry;
namespace Parakeet
{
    public class Brick05 : GH_Component
    {
        public Brick05() : base("Brick Type E", "Brick E", "Creates Bricks as closed polylines (Cell) on a Surface", "Parakeet", "Tiling") { }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddSurfaceParameter("Base Surface", "S", "Base Surface", GH_ParamAccess.item);
            pManager.AddIntegerParameter("U Count", "U", "Number of repetitions in Base surface U direction", GH_ParamAccess.item, 15);
            pManager.AddIntegerParameter("V Count", "V", "Number of repetitions in Base surface V direction", GH_ParamAccess.item, 15);
            pManager.AddNumberParameter("Offset Distance", "D", "Offset Distance", GH_ParamAccess.item, 0.0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddCurveParameter("Bricks", "B", "Bricks as cell", GH_ParamAccess.list); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            ArabesquePattern.Time time = new ArabesquePattern.Time();
            if (!time.TimeChecking()) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, time.GetMessage()); return; }
            List<Curve> C = new List<Curve>();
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
                List<Polyline> Bricks = new List<Polyline>() { };
                List<Curve> Offsets = new List<Curve>() { }, O = new List<Curve>() { }, Output = new List<Curve>() { };
                S[0].SetDomain(0, U_dom); S[0].SetDomain(1, V_dom);
                Point3d[,] P = new Point3d[U + 2, V + 2];
                int I = 0;
                for (double u = 0; u < 1 + 0.5 / U; u += 1.0 / U)
                {
                    int J = 0;
                    for (double v = 0; v < 1 + 0.5 / V; v += 1.0 / V) { P[I, J] = S[0].PointAt(u, v); J++; }
                    I++;
                }
                // Two vertex arrays hold the two halves of the current cell; both are refilled
                // before each use.
                Point3d[] A1 = new Point3d[5];
                Point3d[] A2 = new Point3d[5];
                // Each cell yields two bricks, so the output holds 2 * U * V bricks. They are
                // ordered by row along V, then by cell along U, with the first half before the
                // second.
                for (int v = 0; v + 1 <= V; v++)
                    for (int u = 0; u + 1 <= U; u++)
                    {
                        // The test holds when u and v have the same parity, which forms a
                        // checkerboard. Cells (0,0) and (1,1) are split at the middle of their U
                        // edges, giving two bricks side by side along U. Cell (1,0) is split at
                        // the middle of its V edges, giving two bricks stacked along V.
                        if ((u%2==0&&v%2==0)||(u%2==1&&v%2==1))
                        {
                            // Midpoints are averages of two sample points, so they lie on the
                            // straight chord between them and not necessarily on a curved surface.
                            A1[0] = P[u, v]; A1[1] = (P[u + 1, v] + P[u, v]) / 2; A1[2] = (P[u + 1, v + 1] + P[u, v + 1]) / 2; A1[3] = P[u, v + 1]; A1[4] = P[u, v];
                            Bricks.Add(new Polyline(A1));
                            A2[0] = (P[u + 1, v] + P[u, v]) / 2; A2[1] = P[u + 1, v]; A2[2] = P[u + 1, v + 1]; A2[3] = (P[u + 1, v + 1] + P[u, v + 1]) / 2; A2[4] = (P[u + 1, v] + P[u, v]) / 2;
                            Bricks.Add(new Polyline(A2));
                        }
                        else
                        {
                            // Here the cut runs through the midpoints of the two V edges, so the
                            // first brick is the lower half along V and the second the upper half.
                            A1[0] = P[u, v]; A1[1] = P[u + 1, v]; A1[2] = (P[u + 1, v] + P[u + 1, v + 1]) / 2; A1[3] = (P[u, v] + P[u, v + 1]) / 2; A1[4] = P[u, v];
                            Bricks.Add(new Polyline(A1));
                            A2[0] = (P[u, v] + P[u, v + 1]) / 2; A2[1] = (P[u + 1,v] + P[u + 1, v + 1]) / 2; A2[2] = P[u + 1, v + 1]; A2[3] = P[u, v + 1]; A2[4] = (P[u, v] + P[u, v + 1]) / 2;
                            Bricks.Add(new Polyline(A2));
                        }
                    }
                // For positive D, each brick is offset by -D with tolerance 0.01, in a plane
                // through its center whose normal is the surface normal at the nearest surface
                // point. A null offset adds nothing, and each brick's pieces are joined before the
                // next brick. Zero or negative D outputs the polylines unchanged.
                if (D > 0) { foreach (var item in Bricks) { double A3, B3; S[0].ClosestPoint(item.CenterPoint(), out A3, out B3); Offsets.AddRange(item.ToPolylineCurve().Offset(new Plane(item.CenterPoint(), S[0].NormalAt(A3, B3)), -1 * D, 0.01, CurveOffsetCornerStyle.None) ?? new Curve[0]); O.AddRange(Curve.JoinCurves(Offsets)); Offsets.Clear(); } C = O; }
                else { foreach (var item in Bricks) { Output.Add(item.ToPolylineCurve()); } C = Output; }
            }
            // With a missing surface or a count of zero or less, this sets an empty list.
            DA.SetDataList(0, C);
        }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources._00_br5; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        public override Guid ComponentGuid { get { return new Guid("e79de1fe-4427-48d2-a674-6506a91aa38c"); } }
    }
}
