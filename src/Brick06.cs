/*
 * Generates a three-strip basket-weave tiling on a surface as a Grasshopper component. Like the
 * two-strip type, it sets the surface domains to the unit square, samples a (U + 1) by (V + 1)
 * grid and checks each cell's parity. Here, though, every cell is cut into three bricks at one
 * third and two thirds of its edges. The bricks are offset in their own planes when D is positive,
 * or output as plain polylines otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Rhino.Geometry;
namespace Parakeet
{
    public class Brick06 : GH_Component
    {
        public Brick06() : base("Brick Type F", "Brick F", "Creates Bricks as closed polylines (Cell) on a Surface", "Parakeet", "Tiling") { }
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
                // One vertex array is refilled for each of the three bricks of a cell.
                Point3d[] A = new Point3d[5];
                // Three bricks per cell give 3 * U * V bricks in all; the default 15 by 15 inputs
                // give 675.
                for (int v = 0; v + 1 <= V; v++)
                    for (int u = 0; u + 1 <= U; u++)
                    {
                        // Cells where u and v share parity are cut across their U edges into three
                        // strips side by side along U. The others are cut across their V edges
                        // into three strips stacked along V.
                        if (u % 2 == 0 && v % 2 == 0||u%2==1&&v%2==1)
                        {
                            // A point such as (P[u + 1, v] + 2 * P[u, v]) / 3 lies one third of
                            // the way from P[u, v] to P[u + 1, v]; with the 2 on the other term it
                            // lies two thirds of the way. These points sit on straight chords, not
                            // necessarily on the surface. The three bricks cover the fractions 0
                            // to 1/3, 1/3 to 2/3 and 2/3 to 1.
                            A[0] = P[u, v];A[1] = (P[u + 1, v] + 2 * P[u, v]) / 3;A[2] = (P[u + 1, v + 1] + 2 * P[u, v + 1]) / 3;A[3] = P[u, v + 1];A[4] = P[u, v];
                            Bricks.Add(new Polyline(A));
                            A[0] = (P[u + 1, v] + 2 * P[u, v]) / 3;A[1] = (2* P[u + 1, v] + P[u, v]) / 3;A[2] =(2* P[u + 1, v + 1] + P[u, v + 1]) / 3;A[3] = (P[u + 1, v + 1] + 2 * P[u, v + 1]) / 3;A[4] = (P[u + 1, v]+ 2 * P[u, v]) / 3;
                            Bricks.Add(new Polyline(A));
                            A[0] = (2 * P[u + 1, v] + P[u, v]) / 3;A[1] = P[u + 1, v] ;A[2] = P[u + 1, v + 1];A[3] = (2 * P[u + 1, v + 1] + P[u, v + 1]) / 3;A[4] = (2 * P[u + 1, v]+P[u,v]) / 3;
                            Bricks.Add(new Polyline(A));
                        }
                        else
                        {
                            // Here the same thirds are taken along the V edges, from P[u, v]
                            // toward P[u, v + 1] and from P[u + 1, v] toward P[u + 1, v + 1].
                            A[0] = P[u, v];A[1] = P[u + 1, v];A[2] = (2 * P[u + 1, v] + P[u + 1, v + 1]) / 3;A[3] = (2 * P[u, v] + P[u, v + 1]) / 3;A[4] = P[u, v];
                            Bricks.Add(new Polyline(A));
                            A[0] = (2 * P[u, v] + P[u, v + 1]) / 3;A[1] = (2 * P[u + 1, v] + P[u + 1, v + 1]) / 3;A[2] = (P[u + 1, v] + 2 * P[u + 1, v + 1]) / 3;A[3] = (P[u, v] + 2 * P[u, v + 1]) / 3;A[4] = (2 * P[u, v] + P[u, v + 1]) / 3;
                            Bricks.Add(new Polyline(A));
                            A[0] = (P[u, v] + 2 * P[u, v + 1]) / 3;A[1] = (P[u + 1, v] + 2 * P[u + 1, v + 1]) / 3;A[2] = P[u + 1, v + 1];A[3] = P[u, v + 1];A[4] = (P[u, v] + 2 * P[u, v + 1]) / 3;
                            Bricks.Add(new Polyline(A));
                        }
                    }
                // For positive D, each brick is offset by -D with tolerance 0.01, in a plane at
                // its center that uses the nearest surface normal. Null offsets add nothing, and
                // each brick's pieces are joined on their own. Zero or negative D outputs the
                // polylines unchanged.
                if (D > 0) { foreach (var item in Bricks) { double A1, B1; S[0].ClosestPoint(item.CenterPoint(), out A1, out B1); Offsets.AddRange(item.ToPolylineCurve().Offset(new Plane(item.CenterPoint(), S[0].NormalAt(A1, B1)), -1 * D, 0.01, CurveOffsetCornerStyle.None) ?? new Curve[0]); O.AddRange(Curve.JoinCurves(Offsets)); Offsets.Clear(); } C = O; }
                else { foreach (var item in Bricks) { Output.Add(item.ToPolylineCurve()); } C = Output; }
            }
            // When a count is zero or less or the surface is missing, this sets an empty list.
            DA.SetDataList(0, C);
        }


        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources._00_br6; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        /// <summary>
        /// Grasshopper matches saved instances to the component by this GUID, so it must not
        /// change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("f7a43e3a-f721-42a3-b54a-a3e11f388429"); } }
    }
}
