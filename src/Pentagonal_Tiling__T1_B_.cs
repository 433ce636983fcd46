/*
 * Builds a Grasshopper component that outputs a grid of irregular pentagons as closed polylines.
 * SolveInstance makes one pentagon on the input plane from two lengths and one rotation fraction,
 * then reflects a copy across the line of its first edge. Two translation vectors are taken from
 * the vertices of the pair. The pair is copied Extend X by Extend Y times, giving twice that many
 * polylines.
 */
using System;
using System.Collections.Generic;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ArabesquePattern;

namespace Parakeet
{
    public class Pentagonal_Tiling__T1_B_ : GH_Component
    {
        public Pentagonal_Tiling__T1_B_()
          : base("Pentagonal Tiling 01_B", "PTiling 01B",
              "Creates a Euclidean Iregular Pentagonal tiling",
              "Parakeet", "Tiling")
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddPlaneParameter("Plane", "P", "Base Plane for Grid", GH_ParamAccess.item, new Plane(new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(0, 1, 0)));
            pManager.AddNumberParameter("Size 1", "S1", "Size of Grid Cells", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Size 2", "S2", "Size of Grid Cells", GH_ParamAccess.item, 0.5);
            pManager.AddNumberParameter("Rotation 1", "R1", "Rotation", GH_ParamAccess.item, 0.55);
            pManager.AddIntegerParameter("Extend X", "Ex", "Number of Grid Cells in Base Plane X direction", GH_ParamAccess.item, 5);
            pManager.AddIntegerParameter("Extend Y", "Ey", "Number of Grid Cells in Base Plane Y direction", GH_ParamAccess.item, 3);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddCurveParameter("Grid Cells", "C", "Grid Cell outlines", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Time check = new Time();
            // When TimeChecking returns false only its message is shown as a warning and no grid
            // is built.
            if (!check.TimeChecking())
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, check.GetMessage());
            }
            else
            {
                Plane basePlane = new Plane();
                double baseSize = 1;

                double sizea = 1, rota = 1;
                int stepx = 5;
                int stepy = 5;

                // The names must match those registered above; a missing input ends the method
                // with no output set.
                if (!DA.GetData("Plane", ref basePlane))
                    return;

                if (!DA.GetData("Size 1", ref baseSize))
                    return;

                if (!DA.GetData("Size 2", ref sizea))
                    return;

                if (!DA.GetData("Rotation 1", ref rota))
                    return;

                if (!DA.GetData("Extend X", ref stepx))
                    return;
                if (!DA.GetData("Extend Y", ref stepy))
                    return;


                List<Point3d> quadpts = new List<Point3d>();
                List<Point3d> addQuadPt = new List<Point3d>();
                List<Polyline> grids = new List<Polyline>();


                Point3d Atpt = basePlane.Origin;
                Vector3d Avec = basePlane.XAxis * baseSize;
                Point3d Ctpt = basePlane.Origin + Avec;

                Vector3d Avec1 = Avec;
                // Rotation 1 is a fraction of pi. The unitized result times Size 2 is used for
                // both A to Cc and Ct to Cb, so those two edges are parallel and equal in length.
                Avec1.Rotate(rota * Math.PI, basePlane.ZAxis);
                Avec1.Unitize();
                Avec1 = Avec1 * sizea;
                Point3d Ccpt = Atpt + Avec1;
                Point3d Cbpt = Ctpt + Avec1;

                Vector3d Avec2 = -1 * Avec1;
                // The reversed side vector is turned clockwise by Rotation 1 times pi plus 60
                // degrees and given length Size 1, so the edge from Cb to Bc matches the base edge
                // length.
                Avec2.Rotate((rota * Math.PI + Math.PI / 3), -1 * basePlane.ZAxis);
                Avec2.Unitize();
                Avec2 = Avec2 * baseSize;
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

                Vector3d mirrorVec = Ctpt - Atpt;


                // A quarter turn makes mirrorVec perpendicular to edge A–Ct inside the base plane.
                // Used as the mirror-plane normal, it puts that plane through the edge and the
                // plane's Z axis, so the copy flips across the edge while A and Ct stay fixed.
                mirrorVec.Rotate(Math.PI / 2, basePlane.ZAxis);

                Transform mirrorVe = Transform.Mirror(mirrorPt, mirrorVec);
                basepltileCC.Transform(mirrorVe);

                // For this degree-1 curve the Greville points are the polyline vertices, so index
                // 4 below is the reflected Ccpt.
                addQuadPt.AddRange(basepltileCC.ToNurbsCurve().GrevillePoints());



                // The column step carries Cc onto Cb, and the row step carries the reflected Cc
                // onto Bc.
                Vector3d originPlusvec1 = Cbpt - Ccpt;
                Vector3d originPlusvec2 = Bcpt - addQuadPt[4];



                // Rows i run over Extend Y and columns j over Extend X; zero or negative counts
                // leave the output empty, and each cell adds the original and the reflected tile.
                for (int i = 0; i < stepy; i++)
                {

                    for (int j = 0; j < stepx; j++)
                    {
                        // Working on duplicates keeps the two base tiles unmoved, because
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
            get { return Properties.Resources.T1_B; }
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
            get { return new Guid("82a3ec99-501a-4625-bb4f-1200bb1907f0"); }
        }
    }
}
