/*
 * Builds a Grasshopper component that outputs a grid of irregular pentagons as closed polylines.
 * SolveInstance constructs one pentagon on the input plane from four lengths and two rotation
 * fractions. It then makes a copy turned half a turn about the midpoint of the first edge and
 * derives two translation vectors from the vertices of the pair. The pair is copied Extend X by
 * Extend Y times along those vectors, so the output holds twice that many polylines.
 */
using System;
using System.Collections.Generic;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ArabesquePattern;

namespace Parakeet
{
    public class Pentagonal_Tiling__T1 : GH_Component
    {


        public Pentagonal_Tiling__T1()
          : base("Pentagonal Tiling 01_A", "PTiling 01A",
              "Creates a Euclidean Iregular Pentagonal tiling",
              "Parakeet", "Tiling")
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddPlaneParameter("Plane", "P", "Base Plane for Grid", GH_ParamAccess.item, new Plane(new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(0, 1, 0)));
            pManager.AddNumberParameter("Size 1", "S1", "Size of Grid Cells", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Size 2", "S2", "Size of Grid Cells", GH_ParamAccess.item, 0.8);
            pManager.AddNumberParameter("Size 3", "S3", "Size of Grid Cells", GH_ParamAccess.item, 0.8);
            pManager.AddNumberParameter("Size 4", "S4", "Size of Grid Cells", GH_ParamAccess.item, 0.6);
            pManager.AddNumberParameter("Rotation 1", "R1", "Rotation", GH_ParamAccess.item, 0.55);
            pManager.AddNumberParameter("Rotation 2", "R2", "Rotation", GH_ParamAccess.item, 0.3);
            pManager.AddIntegerParameter("Extend X", "Ex", "Number of Grid Cells in Base Plane X direction", GH_ParamAccess.item, 5);
            pManager.AddIntegerParameter("Extend Y", "Ey", "Number of Grid Cells in Base Plane Y direction", GH_ParamAccess.item, 3);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddCurveParameter("Grid Cells", "C", "Grid Cell outlines", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // When TimeChecking returns false only its message is shown as a warning and no grid
            // is built.
            Time check = new Time();
            if (!check.TimeChecking())
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, check.GetMessage());
            }
            else
            {

                Plane basePlane = new Plane();
                double baseSize = 1;
                double sizeC = 1, sizeCC = 1, sizeB = 1, rotf = 1, rotb = 1;
                int stepx = 5;
                int stepy = 5;

                // The names must match those registered above; a missing input ends the method
                // with no output set.
                if (!DA.GetData("Plane", ref basePlane))
                    return;

                if (!DA.GetData("Size 1", ref baseSize))
                    return;
                if (!DA.GetData("Size 2", ref sizeC))
                    return;
                if (!DA.GetData("Size 3", ref sizeCC))
                    return;
                if (!DA.GetData("Size 4", ref sizeB))
                    return;
                if (!DA.GetData("Rotation 1", ref rotf))
                    return;
                if (!DA.GetData("Rotation 2", ref rotb))
                    return;
                if (!DA.GetData("Extend X", ref stepx))
                    return;
                if (!DA.GetData("Extend Y", ref stepy))
                    return;


                List<Point3d> quadpts = new List<Point3d>();
                List<Point3d> addQuadPt = new List<Point3d>();
                List<Polyline> grids = new List<Polyline>();

                Point3d Atpt = basePlane.Origin;
                // The base edge from A to Ct runs along the plane X axis with length Size 1.
                Vector3d Avec = basePlane.XAxis * baseSize;
                Point3d Ctpt = basePlane.Origin + Avec;

                Vector3d Avec1 = Avec;
                // Rotation 1 is a fraction of pi, so the default 0.55 turns the direction 99
                // degrees counterclockwise about the plane normal. After unitizing, the vector has
                // length Size 3 and places Ccpt off A.
                Avec1.Rotate(rotf * Math.PI, basePlane.ZAxis);
                Avec1.Unitize();
                Avec1 = Avec1 * sizeCC;
                Point3d Ccpt = Atpt + Avec1;


                // Avec1 is scaled again, so the edge from Ct to Cb has length Size 3 times Size 4
                // (0.48 with the defaults) and stays parallel to A to Cc.
                Avec1 = Avec1 * sizeB;
                Point3d Cbpt = Ctpt + Avec1;

                Vector3d Avec2 = -1 * Avec1;
                // The reversed side is turned clockwise, since the axis is negated, by Rotation 1
                // plus Rotation 2 times pi, then given length Size 2 to place Bcpt.
                Avec2.Rotate((rotf * Math.PI + rotb * Math.PI), -1 * basePlane.ZAxis);
                Avec2.Unitize();
                Avec2 = Avec2 * sizeC;
                Point3d Bcpt = Cbpt + Avec2;

                // Vertex order A, Ct, Cb, Bc, Cc with A repeated at the end closes the pentagon.
                quadpts.Add(Atpt);
                quadpts.Add(Ctpt);
                quadpts.Add(Cbpt);
                quadpts.Add(Bcpt);
                quadpts.Add(Ccpt);
                quadpts.Add(Atpt);

                Polyline basepltile = new Polyline(quadpts);



                Polyline basepltileCC = basepltile.Duplicate();

                Point3d mirrorPt = (Atpt + Ctpt) / 2;

                // A half turn about the midpoint of edge A–Ct swaps A and Ct, so the copy shares
                // that edge with the original.
                Transform mirrorVe = Transform.Rotation(Math.PI, basePlane.ZAxis, mirrorPt);
                basepltileCC.Transform(mirrorVe);

                // For this degree-1 curve the Greville points are the polyline vertices, so index
                // 4 below is the rotated Ccpt.
                addQuadPt.AddRange(basepltileCC.ToNurbsCurve().GrevillePoints());

                // The column step carries Cc onto Cb, and the row step carries the copy's rotated
                // Cc onto Bc, so translated cells line up on those vertex pairs.
                Vector3d originPlusvec1 = Cbpt - Ccpt;
                Vector3d originPlusvec2 = Bcpt - addQuadPt[4];



                // Rows i run over Extend Y and columns j over Extend X; zero or negative counts
                // leave the output empty. Cell i 2, j 1 shifts both tiles by one column step plus
                // two row steps.
                for (int i = 0; i < stepy; i++)
                {
                    for (int j = 0; j < stepx; j++)
                    {
                        // Working on duplicates keeps basepltile and basepltileCC unmoved, because
                        // Transform changes a polyline in place.
                        Polyline csPl = basepltile.Duplicate();
                        Polyline cs2Pl = basepltileCC.Duplicate();


                        Vector3d extendvec = (j * originPlusvec1) + (i * originPlusvec2);
                        Transform xform = Transform.Translation(extendvec);
                        csPl.Transform(xform);
                        cs2Pl.Transform(xform);

                        grids.Add(csPl);
                        grids.Add(cs2Pl);

                    }
                }



                DA.SetDataList(0, grids);

            }

        }


        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.T1_A; }
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.quinary; }
        }
        /// <summary>
        /// Grasshopper identifies the component in saved definitions by this GUID, so it must stay
        /// unchanged.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("2960ec40-5447-4b00-a54c-3cd6c19ed9b0"); }
        }
    }
}
