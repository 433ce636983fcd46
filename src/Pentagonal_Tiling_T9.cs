/*
 * Builds a periodic tiling of congruent pentagons and outputs it as a list of closed polylines.
 * SolveInstance computes five vertices A to E from one shape value, closes them into a polyline,
 * scales it about E and moves E onto the base plane origin. It then makes seven more copies by
 * alternating mirrors across a CD edge with half-turns about a BC edge midpoint, plus one turn by
 * the tile's angle at E. Each copy's vertices are read back to place the next copy. The eight
 * tiles form one cell, which is repeated over an Extend X by Extend Y lattice and turned by a
 * fixed angle about the origin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Rhino.Geometry;

using Grasshopper.Kernel;

namespace Parakeet
{
    public class Pentagonal_Tiling_T9 : GH_Component
    {
        public Pentagonal_Tiling_T9()
          : base("Pentagonal Tiling 09", "PTiling 09",
              "Creates a Euclidean Iregular Pentagonal tiling ",
              "Parakeet", "Tiling")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPlaneParameter("Plane", "P", "Base Plane for Grid", GH_ParamAccess.item, Plane.WorldXY);
            pManager.AddNumberParameter("Size", "S", "Size of Grid Cells", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Rotation", "R", "Rotation", GH_ParamAccess.item, 0.25);
            pManager.AddIntegerParameter("Extend X", "Ex", "Number of Grid Cells in Base Plane X direction", GH_ParamAccess.item, 2);
            pManager.AddIntegerParameter("Extend Y", "Ey", "Number of Grid Cells in Base Plane Y direction", GH_ParamAccess.item, 4);

        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddCurveParameter("Grid Cells", "C", "Grid Cell outlines", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // If the time check fails, its message is shown as an error and nothing is output.
            ArabesquePattern.Time time = new ArabesquePattern.Time();
            if (!time.TimeChecking())
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, time.GetMessage());
                return;
            }


            Plane basePlane = new Plane();
            double size = 1;
            double ratio = 1.0;
            int extendX = 5;
            int extendY = 5;

            if (!DA.GetData(0, ref basePlane)) return;
            // Input 1 goes into ratio and input 2 into size: ratio only scales the finished tile
            // about E, and size drives the vertex formulas below.
            if (!DA.GetData(1, ref ratio)) return;
            if (!DA.GetData(2, ref size)) return;
            if (!DA.GetData(3, ref extendX)) return;
            if (!DA.GetData(4, ref extendY)) return;

            // These lists hold Greville points, which for these degree-1 closed polylines are the
            // vertices in order with the first one repeated, so indices 0 to 4 are the copy's A to
            // E.
            List<Point3d> aPoints = new List<Point3d>();
            List<Point3d> bPoints = new List<Point3d>();
            List<Point3d> cPoints = new List<Point3d>();
            List<Point3d> dPoints = new List<Point3d>();
            List<Point3d> ePoints = new List<Point3d>();
            List<Point3d> fPoints = new List<Point3d>();
            List<Point3d> gPoints = new List<Point3d>();

            List<Polyline> TilingClose = new List<Polyline>();


            // The input is mapped linearly before use: an input of 1 gives 2.0, and the default
            // 0.25 gives 0.146425 + 1.4143 = 1.560725.
            size = 0.5857 * size + 1.4143;

            // Every formula takes Math.Sqrt(size2 - 1), so the mapped size must be at least 1;
            // that means an input of at least about -0.707, and anything lower yields NaN
            // coordinates. The denominator 8 - 5*size2 + size4 has no real root, so it is never
            // zero.
            double size2 = Math.Pow(size, 2);
            double size4 = Math.Pow(size, 4);
            double size6 = Math.Pow(size, 6);
            Point3d A = new Point3d(0, -1 * Math.Sqrt(-1 + size2), 0);
            Point3d B = new Point3d(-1 + 2 / size2 + 2 * (-1 + size2) / (8 - 5 * size2 + size4), 4 * (-4 + size2) * Math.Sqrt(-1 + size2) / (size2 * (8 - 5 * size2 + size4)), 0);
            Point3d C = new Point3d(2 * (-1 + 1 / size2 + (-1 + size2) / (8 - 5 * size2 + size4)), -1 * (Math.Sqrt(-1 + size2) * (16 + 4 * size2 - 5 * size4 + size6) / (size2 * (8 - 5 * size2 + size4))), 0);
            Point3d D = new Point3d(-2 + 4 / size2, (-1 - 4 / size2) * Math.Sqrt(-1 + size2), 0);
            Point3d E = new Point3d(-3 + 4 / size2, -1 * (4 * Math.Sqrt(-1 + size2) / size2), 0);


            aPoints.Add(A);
            aPoints.Add(B);
            aPoints.Add(C);
            aPoints.Add(D);
            aPoints.Add(E);
            // Repeating A closes the polyline, giving five segments and six points.
            aPoints.Add(A);
            Polyline base1 = new Polyline(aPoints);


            // Scaling about E keeps E in place, so the next step still lands E on the base plane
            // origin.
            Transform s1 = Transform.Scale(E, ratio);
            base1.Transform(s1);

            // This maps world XY at E onto basePlane, so E becomes the base plane origin and the
            // tile takes the plane's orientation.
            Transform w1 = Transform.PlaneToPlane(new Plane(E, new Vector3d(1, 0, 0), new Vector3d(0, 1, 0)), basePlane);
            base1.Transform(w1);

            bPoints.AddRange(base1.ToNurbsCurve().GrevillePoints());

            Polyline base2 = new Polyline(base1);
            // The plane passes through C and spans the C-D direction and the plane normal, so the
            // mirror reflects the tile across the line of its CD edge. Both tiles then share that
            // edge.
            Plane mirror1Plane = new Plane(bPoints[2], bPoints[2] - bPoints[3], basePlane.ZAxis);
            Transform m1 = Transform.Mirror(mirror1Plane);
            base2.Transform(m1);

            cPoints.AddRange(base2.ToNurbsCurve().GrevillePoints());

            // The half-turn centre is the midpoint of the mirrored tile's BC edge. Rotating 180
            // degrees there swaps B and C, so the rotated copies sit edge to edge with the
            // originals along BC.
            Point3d r0C = (cPoints[2] + cPoints[1]) / 2;
            Transform rotr0 = Transform.Rotation(Math.PI, basePlane.ZAxis, r0C);

            Polyline base1r0 = new Polyline(base1);
            base1r0.Transform(rotr0);

            Polyline base2r0 = new Polyline(base2);
            base2r0.Transform(rotr0);

            dPoints.AddRange(base2r0.ToNurbsCurve().GrevillePoints());

            // This is the tile's interior angle at E, between ED and EA, in radians from 0 to pi.
            double angle1 = Vector3d.VectorAngle(bPoints[3] - bPoints[4], bPoints[0] - bPoints[4]);

            // The pivot is E of the half-turned mirrored tile, and the turn is by that tile's own
            // angle at E.
            Transform rotr1 = Transform.Rotation(angle1, basePlane.ZAxis, dPoints[4]);

            Polyline base1r1 = new Polyline(base2r0);
            base1r1.Transform(rotr1);


            ePoints.AddRange(base1r1.ToNurbsCurve().GrevillePoints());


            Polyline base2r1 = new Polyline(base1r1);
            // As with mirror1Plane, this reflects across the rotated tile's CD edge.
            Plane mirror2Plane = new Plane(ePoints[2], ePoints[2] - ePoints[3], basePlane.ZAxis);
            Transform reflectr1 = Transform.Mirror(mirror2Plane);
            base2r1.Transform(reflectr1);

            fPoints.AddRange(base2r1.ToNurbsCurve().GrevillePoints());

            // Same half-turn construction as r0C, now on base2r1's BC edge; it is applied to both
            // base1r1 and base2r1.
            Point3d r2C = (fPoints[2] + fPoints[1]) / 2;

            Transform rotr2 = Transform.Rotation(Math.PI, basePlane.ZAxis, r2C);

            Polyline base1r2 = new Polyline(base1r1);
            base1r2.Transform(rotr2);

            gPoints.AddRange(base1r2.ToNurbsCurve().GrevillePoints());

            Polyline base2r2 = new Polyline(base2r1);
            base2r2.Transform(rotr2);



            // bPoints[4] is E of base1, which is the base plane origin. Every cell is turned by
            // the same fixed angle about this one point, so the whole grid turns rigidly.
            Transform rotr0mini = Transform.Rotation(0.1359996819735841, basePlane.ZAxis, bPoints[4]);

            // The two lattice steps come from vertex pairs of different copies, so the cell
            // repeats wherever these vertices coincide after a shift.
            Vector3d extendVecX = gPoints[0] - bPoints[3];
            Vector3d extendVecY = fPoints[4] - ePoints[1];

            for (int i = 0; i < extendY; i++)
            {
                for (int e = 0; e < extendX; e++)
                {

                    Polyline TilingaExtend = base1.Duplicate();
                    Polyline TilingbExtend = base2.Duplicate();

                    Polyline TilingcExtend = base1r0.Duplicate();
                    Polyline TilingdExtend = base2r0.Duplicate();
                    Polyline TilingeExtend = base1r1.Duplicate();
                    Polyline TilingfExtend = base2r1.Duplicate();
                    Polyline TilinggExtend = base1r2.Duplicate();
                    Polyline TilinghExtend = base2r2.Duplicate();
                    // Translation comes before the shared rotation. Applying the rotation first
                    // would leave the lattice steps unrotated, and the cells would separate.
                    Vector3d Move = e * extendVecX + i * extendVecY;
                    Transform mover = Transform.Translation(Move);
                    TilingaExtend.Transform(mover);
                    TilingbExtend.Transform(mover);
                    TilingcExtend.Transform(mover);
                    TilingdExtend.Transform(mover);
                    TilingeExtend.Transform(mover);
                    TilingfExtend.Transform(mover);
                    TilinggExtend.Transform(mover);
                    TilinghExtend.Transform(mover);
                    TilingaExtend.Transform(rotr0mini);
                    TilingbExtend.Transform(rotr0mini);
                    TilingcExtend.Transform(rotr0mini);
                    TilingdExtend.Transform(rotr0mini);
                    TilingeExtend.Transform(rotr0mini);
                    TilingfExtend.Transform(rotr0mini);
                    TilinggExtend.Transform(rotr0mini);
                    TilinghExtend.Transform(rotr0mini);

                    // Each cell adds eight polylines, so the output holds 8 * extendX * extendY
                    // curves. A zero or negative extend gives an empty list.
                    TilingClose.Add(TilingaExtend);
                    TilingClose.Add(TilingbExtend);
                    TilingClose.Add(TilingcExtend);
                    TilingClose.Add(TilingdExtend);
                    TilingClose.Add(TilingeExtend);
                    TilingClose.Add(TilingfExtend);
                    TilingClose.Add(TilinggExtend);
                    TilingClose.Add(TilinghExtend);


                }
            }

            DA.SetDataList(0, TilingClose);


        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.T9;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("af6f2d6a-aaca-4cd5-a5c8-0eae66a0863d"); }
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.quinary;
            }
        }
    }
}
