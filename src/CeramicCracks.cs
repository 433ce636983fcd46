/*
 * Splits a planar rectangle into crack-like pieces through repeated random cuts. SolveInstance
 * builds an X by Y rectangle on the base plane as a planar Brep. In each iteration, every piece
 * whose area exceeds the tolerance is cut by a wavy curve across its longer bounding-box side, and
 * the piece list is replaced by the resulting faces. One seeded Random drives all displacements,
 * so the same inputs give the same pattern.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Parakeet
{
    public class CeramicCracks : GH_Component
    {
        public CeramicCracks()
            : base("Fracture Pattern A", "FractureA",
              "Generates a Fracture pattern that resembles cracking or shattering patterns on a tile",
              "Parakeet", "Pattern Generation")
        {
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The default plane is the world XY plane at the origin, and the hidden first input
            // draws no preview.
            pManager.AddPlaneParameter("Base Plane", "P", "Surface Base Plane", GH_ParamAccess.item, new Plane(new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(0, 1, 0)));
            pManager.AddNumberParameter("X", "X", "Base Tile's X Dimension in base Plane's X Direction ", GH_ParamAccess.item, 10);
            pManager.AddNumberParameter("Y", "Y", "Base Tile's X Dimension in base Plane's Y Direction", GH_ParamAccess.item, 10);
            pManager.AddNumberParameter("A", "A", "Angles Deviation", GH_ParamAccess.item, 0.6);
            pManager.AddIntegerParameter("G", "G", "Number of Cracks in next generations", GH_ParamAccess.item, 2);
            pManager.AddIntegerParameter("Seed", "S", "an Integer number changing the random behavior", GH_ParamAccess.item, 2);
            pManager.AddIntegerParameter("Iteration", "Itr", "Number of Iterations (Growing Steps) ", GH_ParamAccess.item, 10);
            // This tolerance is compared with piece area. Pieces at or below it are passed on
            // without further cuts.
            pManager.AddNumberParameter("Tolerance", "T", "Calculation Tolerance", GH_ParamAccess.item, 1);
            pManager.HideParameter(0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddSurfaceParameter("Cracked Surfaces", "C", "Cracked Surfaces", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            ArabesquePattern.Time Time = new ArabesquePattern.Time();
            if (!Time.TimeChecking())
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, Time.GetMessage());
                return;
            }
            Plane basePlane = new Plane();
            double x = 10;
            double y = 10;
            double a = 0.5;
            int gen = 2;
            int seed = 5;
            int itr = 5;
            double tol = 0.1;

            if (!DA.GetData(0, ref basePlane)) return;
            if (!DA.GetData(1, ref x)) return;
            if (!DA.GetData(2, ref y)) return;
            if (!DA.GetData(3, ref a)) return;
            if (!DA.GetData(4, ref gen)) return;
            if (!DA.GetData(5, ref seed)) return;
            if (!DA.GetData(6, ref itr)) return;
            if (!DA.GetData(7, ref tol)) return;

            // A single generator serves every iteration and piece, so the order of pieces decides
            // which random numbers each cut receives.
            Random rnd = new Random(seed);

            Curve baseC = new Rectangle3d(basePlane, x, y).ToNurbsCurve();

            List<Brep> baseB = new List<Brep>();
            List<Brep> localB = new List<Brep>();

            // The first Brep made from the rectangle boundary is the starting piece.
            baseB.Add(Brep.CreatePlanarBreps(baseC, 0.01)[0]);

            // Each iteration reads from baseB and collects results in localB, then moves them
            // back. Pieces made in one pass are therefore only cut in the next. If every piece
            // splits in two, 10 iterations give 2^10 = 1024 pieces.
            for (int k = 0; k < itr; k++)
            {
                for (int l = 0; l < baseB.Count; l++)
                {
                    // The box is in world coordinates. A, B, C and D are its corners at minimum z:
                    // min x and min y, max x and min y, max x and max y, then min x and max y. AB
                    // therefore measures the x extent and BC the y extent.
                    BoundingBox BB = baseB[l].GetBoundingBox(true);
                    Point3d A = BB.Corner(true, true, true);
                    Point3d B = BB.Corner(false, true, true);
                    Point3d C = BB.Corner(false, false, true);
                    Point3d D = BB.Corner(true, false, true);
                    if (baseB[l].GetArea() > tol)
                    {
                        List<Point3d> pts = new List<Point3d>();
                        Point3d startPt, endPt;

                        // When the x extent is larger, the crack runs from the midpoint of AB to
                        // the midpoint of CD, cutting across the longer side. Otherwise it runs
                        // from the midpoint of BC to the midpoint of DA.
                        if (A.DistanceTo(B) > B.DistanceTo(C))
                        {
                            startPt = A * 0.5 + B * 0.5;
                            endPt = C * 0.5 + D * 0.5;
                            Vector3d vec = endPt - startPt;
                            vec.Rotate(Math.PI / 2, basePlane.ZAxis);
                            vec.Unitize();
                            for (int i = 0; i <= gen; i++)
                            {
                                // Point i lies the fraction i/gen of the way from endPt toward
                                // startPt. It is pushed sideways along vec, the crack direction
                                // turned 90 degrees about the plane normal. The push is a times a
                                // random factor from -0.50 to 0.49 times the crack length. With a
                                // = 0.6, a length of 10 and a factor of -0.5, the point moves 3
                                // units. G = 2 gives three points.
                                Point3d temPt = (i / (gen * 1.0)) * startPt + (1 - (i / (gen * 1.0))) * endPt + vec * a * (rnd.Next(-50, 50) / 100.0) * startPt.DistanceTo(endPt);
                                pts.Add(temPt);
                            }
                        }
                        else
                        {
                            startPt = B * 0.5 + C * 0.5;
                            endPt = D * 0.5 + A * 0.5;
                            Vector3d vec = endPt - startPt;
                            vec.Rotate(Math.PI / 2, basePlane.ZAxis);
                            vec.Unitize();
                            for (int i = 0; i <= gen; i++)
                            {
                                Point3d temPt = (i / (gen * 1.0)) * startPt + (1 - (i / (gen * 1.0))) * endPt + vec * a * (rnd.Next(-50, 50) / 100.0) * startPt.DistanceTo(endPt);
                                pts.Add(temPt);
                            }
                        }
                        // These points become the control points of the degree-3 cutting curve.
                        var splittingCrv = Curve.CreateControlPointCurve(pts, 3);
                        var other = new[] { splittingCrv };
                        // Splitting only face 0 is enough here, because each piece is a single
                        // face: either the original planar face or one extracted after a split.
                        var split = baseB[l].Faces[0].Split(other, 0.01);
                        // A piece the crack fails to split is kept as it is.
                        if (split == null) localB.Add(baseB[l]);
                        else for (int o = 0; o < split.Faces.Count; o++) localB.Add(split.Faces.ExtractFace(o));
                    }
                    else localB.Add(baseB[l]);
                }
                baseB.Clear();
                baseB.AddRange(localB);
                localB.Clear();
            }

            DA.SetDataList(0, baseB);
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.CeramicCracks;

        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        public override Guid ComponentGuid => new Guid("6329b89b-4baa-4e9b-a5f5-a6ddf94e88e1");
    }
}
