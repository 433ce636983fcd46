/*
 * Builds a tiling from one pentagon with two side lengths and two angles, and outputs the tiles as
 * closed polylines. SolveInstance walks from the base plane origin along X and turns by the given
 * angles to place vertices B to E. It derives three more copies: a half-turn about B, a flipped
 * copy whose DE edge is laid onto BC, and that flipped copy half-turned about B. The four tiles
 * form a cell, which is translated over the Extend grid and turned by a fixed angle about A.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Rhino.Geometry;

using Grasshopper.Kernel;

namespace Parakeet
{
    public class Pentagonal_Tiling_T_2B : GH_Component
    {
        public Pentagonal_Tiling_T_2B()
          : base("Pentagonal Tiling 02_B", "PTiling 02B",
              "Creates a Euclidean Iregular Pentagonal tiling",
              "Parakeet", "Tiling")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPlaneParameter("Plane", "P", "Base Plane for Grid", GH_ParamAccess.item, Plane.WorldXY);
            pManager.AddNumberParameter("Size A", "S1", "Size 1", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Size B", "S2", "Size 2", GH_ParamAccess.item, 0.8);
           pManager.AddNumberParameter("Rotation1", "R1", "Rotation1", GH_ParamAccess.item, 1.8);
            pManager.AddNumberParameter("Rotation2", "R2", "Rotation2", GH_ParamAccess.item, 2.2);
            pManager.AddIntegerParameter("Extend X", "Ex", "Number of Grid Cells in Base Plane X direction", GH_ParamAccess.item, 3);
            pManager.AddIntegerParameter("Extend Y", "Ey", "Number of Grid Cells in Base Plane Y direction", GH_ParamAccess.item, 4);

        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddCurveParameter("Grid Cells", "C", "Grid Cell outlines", GH_ParamAccess.list);

        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // A failed time check reports its message as an error and stops before any geometry is
            // built.
            ArabesquePattern.Time time = new ArabesquePattern.Time();
            if (!time.TimeChecking())
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, time.GetMessage());
                return;
            }


            Plane basePlane = new Plane();
            double size1 = 1;
            double size2 = 1;
            double rotation1 = 1;
            double rotation2 = 1.0;
            int extendX = 5;
            int extendY = 5;

            if (!DA.GetData(0, ref basePlane)) return;
            // Sizes are edge lengths in model units. The rotation inputs are angles in radians, as
            // Vector3d.Rotate expects.
            if (!DA.GetData(1, ref size1)) return;
            if (!DA.GetData(2, ref size2)) return;
            if (!DA.GetData(3, ref rotation1)) return;
            if (!DA.GetData(4, ref rotation2)) return;
            if (!DA.GetData(5, ref extendX)) return;
            if (!DA.GetData(6, ref extendY)) return;
          


            List<Point3d> b2Points = new List<Point3d>();
            List<Point3d> dPoints = new List<Point3d>();
            List<Point3d> cPoints = new List<Point3d>();

            List<Polyline> Tilings1 = new List<Polyline>();




            // AB runs along the plane X axis with length size1.
            Point3d A = basePlane.Origin;
            Point3d B = A + (basePlane.XAxis * size1);

            Vector3d VecBA = A - B;
            // Turning BA about the negative Z axis turns it clockwise when seen from +Z. Unitizing
            // then rescaling gives BC exactly length size2, whatever the angle.
            VecBA.Rotate(rotation1, -1 * basePlane.ZAxis);
            VecBA.Unitize();
            VecBA = VecBA * size2;
            Point3d C = B + VecBA;

            Vector3d VecCB = B - C;
            // CD has length size1, the same as AB.
            VecCB.Rotate(rotation2, -1 * basePlane.ZAxis);
            VecCB.Unitize();
            VecCB = VecCB * size1;
            Point3d D = C + VecCB;

            Vector3d VecDC = C - D;
            // DE turns by pi - rotation1 and has length size2, the same as BC. EA is whatever gap
            // remains back to A.
            VecDC.Rotate(Math.PI - rotation1, -1 * basePlane.ZAxis);
            VecDC.Unitize();
            VecDC = VecDC * size2;
            Point3d E = D + VecDC;

            dPoints.Add(A);
            dPoints.Add(B);
            dPoints.Add(C);
            dPoints.Add(D);
            dPoints.Add(E);
            dPoints.Add(A);
            Polyline base1 = new Polyline(dPoints);

            // A half-turn about B maps AB onto the line through A and B with A moved to the far
            // side, so base2 shares vertex B with base1.
            Transform r1 = Transform.Rotation(Math.PI, basePlane.ZAxis, B);

            Polyline base2 = new Polyline(base1);
            base2.Transform(r1);



            Polyline base3 = base1.Duplicate();

            // The source plane sits at E with X along D to E, and its Y is that direction turned
            // +90 degrees. The target sits at C with X along B to C, and its Y is turned -90
            // degrees. With opposite handedness, the mapping flips the tile over.
            Vector3d base3Move1 = E - D;
            Vector3d base3Move3 = C - B;

            Vector3d base3MoveAxis1 = base3Move1;
            base3MoveAxis1.Rotate(Math.PI / 2, basePlane.ZAxis);
            Vector3d base3MoveAxis2 = base3Move3;
            base3MoveAxis2.Rotate(Math.PI / 2, -1 * basePlane.ZAxis);

            // The mapping sends E to C and D toward B. Because DE and BC both have length size2,
            // the flipped tile's DE edge matches base1's BC edge exactly.
            Transform m1 = Transform.PlaneToPlane(new Plane(E, base3Move1, base3MoveAxis1), new Plane(C, base3Move3, base3MoveAxis2));
            base3.Transform(m1);

            b2Points.AddRange(base3.ToNurbsCurve().GrevillePoints());

            // The same half-turn about B as base2, applied to the flipped tile.
            Polyline base4R180 = base3.Duplicate();
            base4R180.Transform(r1);

            cPoints.AddRange(base4R180.ToNurbsCurve().GrevillePoints());






            // A is the base plane origin; the one fixed turn about it is shared by every cell.
            Transform rotmini = Transform.Rotation(0.4292027779646146, basePlane.ZAxis, A);

            // Lattice steps join vertices of different copies: flipped C to base1 E for X, and
            // base1 D to the half-turned flipped B for Y.
            Vector3d extendVecX = b2Points[2] - E;
            Vector3d extendVecY = D - cPoints[1];

            for (int i = 0; i < extendY; i++)
            {
                for (int e = 0; e < extendX; e++)
                {

                    Polyline TilingaExtend = base1.Duplicate();
                    Polyline TilingbExtend = base2.Duplicate();
                    Polyline TilingcExtend = base3.Duplicate();
                    Polyline TilingdExtend = base4R180.Duplicate();
                    // Each cell is moved first and rotated second, so the lattice steps are
                    // rotated along with the tiles.
                    Vector3d Move = e * extendVecX + i * extendVecY;
                    Transform mover = Transform.Translation(Move);
                    TilingaExtend.Transform(mover);
                    TilingbExtend.Transform(mover);
                    TilingcExtend.Transform(mover);
                    TilingdExtend.Transform(mover);

                    TilingaExtend.Transform(rotmini);
                    TilingbExtend.Transform(rotmini);
                    TilingcExtend.Transform(rotmini);
                    TilingdExtend.Transform(rotmini);
                    // Four polylines per cell, so 4 * extendX * extendY in total; non-positive
                    // extends give an empty list.
                    Tilings1.Add(TilingaExtend);
                    Tilings1.Add(TilingbExtend);
                    Tilings1.Add(TilingcExtend);
                    Tilings1.Add(TilingdExtend);

                }
            }

            DA.SetDataList(0, Tilings1);


        }
        
          protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.T2_B;
            }
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.quinary;
            }
        }
        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("bd274900-8b8e-476d-9539-3084876e5f70"); }
        }
    }
}
