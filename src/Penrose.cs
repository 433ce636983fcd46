/*
 * Builds a Grasshopper component that outputs a Penrose-style tiling as closed polyline curves.
 * SolveInstance places a regular decagon of radius Size on the input plane. It cuts the decagon
 * into one triangle per side around its center and splits every triangle once using phi. Each
 * iteration then replaces the triangles with two or three smaller ones, chosen by the angle at
 * their middle vertex. The result is scaled so its first edge measures Size, reduced to unique
 * lines with DigitizePoint, and meshed; the mesh faces give the output outlines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ArabesquePattern;
using System.Drawing;

namespace Parakeet
{
    public class Penrose : GH_Component
    {

        public Penrose()
          : base("Penrose", "Penrose",
              "Creates a Penrose Tiling(Penrose of Type 2) Consisting of Quadrilateral Polygons",
              "Parakeet", "Tiling")
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The default plane is world XY, built from the origin, a point on X and a point on Y.
            // The names given here are the keys SolveInstance reads with DA.GetData, so renaming
            // one means changing both.
            pManager.AddPlaneParameter("Plane", "P", "Base Plane for Grid", GH_ParamAccess.item, new Plane(new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(0, 1, 0)));
            pManager.AddNumberParameter("Size", "S", "Size of Grid Cells", GH_ParamAccess.item, 1);
            // Counts subdivision passes after the first split; zero or a negative value skips the
            // loop in SolveInstance.
            pManager.AddIntegerParameter("Iteration", "I", "Number of iterations", GH_ParamAccess.item, 2);

        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddCurveParameter("Polyline", "P", "", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

            // Time is checked before any geometry is built; when TimeChecking returns false only
            // its message is shown as a warning and no output is set.
            Time check = new Time();
            if (!check.TimeChecking())
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, check.GetMessage());
            }
            else
            {
                // These starting values are overwritten by DA.GetData; if any input has no data
                // the method returns without setting output.
                Plane rootPlane = new Plane();
                double rootSize = 10;
                int iteration = 5;

                if (!DA.GetData("Plane", ref rootPlane))
                    return;

                if (!DA.GetData("Size", ref rootSize))
                    return;

                if (!DA.GetData("Iteration", ref iteration))
                    return;

                Point3d[] pts = new Point3d[3];

                List<Line> line_container = new List<Line>();
                List<Polyline> finalpoly = new List<Polyline>();

                // 36 degrees in radians, one tenth of a full turn, so consecutive decagon vertices
                // are 36 degrees apart as seen from the origin.
                double angle_offset = Math.PI * 36 / 180;

                Point3d[] baseHex = new Point3d[11];
                Vector3d[] baseVecs = new Vector3d[11];

                Vector3d baseVec = rootPlane.XAxis * rootSize;

                int j = 0;

                // Each pass rotates a fresh copy of the Size-long X-axis vector by the running
                // angle about the plane normal, giving decagon vertices at radius Size around the
                // plane origin.
                for (double i = 0; i <= 2 * Math.PI; i += angle_offset)
                {
                    baseVecs[j] = baseVec;
                    baseVecs[j].Rotate(i, rootPlane.ZAxis);
                    baseHex[j] = rootPlane.Origin + baseVecs[j];

                    j++;
                }


                Polyline pgon = new Polyline(baseHex);

                // This center becomes the middle vertex of every first-level triangle.
                Point3d centerPt = pgon.CenterPoint();


                line_container.AddRange(pgon.GetSegments());

                // Each triangle is kept as an open three-point polyline with the center in the
                // middle, so its two segments run into and out of the center and the decagon side
                // itself is not drawn. Odd sides are listed end first, so neighbouring triangles
                // mirror each other.
                for (int i = 0; i < line_container.Count; i++)
                {
                    if (i % 2 == 0)
                    {
                        pts[0] = line_container[i].From;
                        pts[1] = centerPt;
                        pts[2] = line_container[i].To;
                        finalpoly.Add(new Polyline(pts));
                    }
                    else
                    {
                        pts[0] = line_container[i].To;
                        pts[1] = centerPt;
                        pts[2] = line_container[i].From;
                        finalpoly.Add(new Polyline(pts));
                    }
                }

                var list_vessel = new List<Polyline>();

                // First split: interPt lies on the side from the outer vertex toward the center,
                // and the line from the last vertex to interPt cuts the triangle in two, each
                // again an open three-point polyline.
                foreach (Polyline pg in finalpoly)
                {
                    Line[] ln = pg.GetSegments();
                    Point3d[] ps = new Point3d[3];
                    Point3d[] newPs = new Point3d[3];

                    Point3d interPt = phi(ln[0].From, centerPt);

                    ps[0] = interPt;
                    ps[1] = ln[1].To;
                    ps[2] = ln[0].From;

                    newPs[0] = ln[1].To;
                    newPs[1] = interPt;
                    newPs[2] = ln[0].To;

                    list_vessel.Add(new Polyline(ps));
                    list_vessel.Add(new Polyline(newPs));

                }


                var finaldepthPolyPt = new List<Polyline>();
                var tempStep1PolyPt = new List<Polyline>();

                for (int i = 0; i < iteration; i++)
                {

                    for (int k = 0; k < list_vessel.Count; k++)
                    {
                        Line[] ln = list_vessel[k].GetSegments();

                        Vector3d vecA = ln[0].To - ln[0].From;
                        Vector3d vecB = ln[1].From - ln[1].To;

                        // The angle between p1 minus p0 and p1 minus p2 is the interior angle at
                        // the middle vertex; the decagon triangles have 36 degrees there.
                        double crossAngle = Vector3d.VectorAngle(vecA, vecB);

                        // Below 60 degrees the triangle is cut in two by a line from its last
                        // vertex to a point on its first side; otherwise two new points on its
                        // sides cut it into three.
                        if (crossAngle < (1 * Math.PI / 3))
                        {
                            Point3d[] ps = new Point3d[3];
                            Point3d[] newPs = new Point3d[3];


                            Point3d interPt = phi(ln[0].From, ln[0].To);

                            ps[0] = interPt;
                            ps[1] = ln[1].To;
                            ps[2] = ln[0].From;

                            newPs[0] = ln[1].To;
                            newPs[1] = interPt;
                            newPs[2] = ln[0].To;

                            finaldepthPolyPt.Add(new Polyline(ps));
                            finaldepthPolyPt.Add(new Polyline(newPs));
                        }
                        else
                        {
                            Point3d[] ps = new Point3d[3];
                            Point3d[] newPs = new Point3d[3];
                            Point3d[] newPs2 = new Point3d[3];

                            // interPt lies on the first side near the middle vertex, and interPtB
                            // on the line from the last vertex toward the first; each is 0.382 of
                            // the way from the point passed first.
                            Point3d interPt = phi(ln[0].To, ln[0].From);
                            Point3d interPtB = phi(ln[1].To, ln[0].From);

                            ps[0] = interPtB;
                            ps[1] = interPt;
                            ps[2] = ln[0].From;

                            newPs[0] = interPt;
                            newPs[1] = interPtB;
                            newPs[2] = ln[0].To;

                            newPs2[0] = ln[1].To;
                            newPs2[1] = interPtB;
                            newPs2[2] = ln[0].To;

                            finaldepthPolyPt.Add(new Polyline(ps));
                            finaldepthPolyPt.Add(new Polyline(newPs));
                            finaldepthPolyPt.Add(new Polyline(newPs2));
                        }
                    }


                    // The new triangles become the input of the next pass, and finaldepthPolyPt is
                    // cleared so it can collect the following one.
                    list_vessel.Clear();
                    list_vessel.AddRange(finaldepthPolyPt);
                    finaldepthPolyPt.Clear();
                }

                //Normalize Polygonal tiling and apply scale param input

                double Len = list_vessel[0].GetSegments()[0].From.DistanceTo(list_vessel[0].GetSegments()[0].To);
                // Factor that makes the first segment of the first triangle exactly Size long; a
                // 0.5-long segment with Size 2 gives 4, applied about the plane origin.
                double Normalizedval = rootSize / Len;

                Transform xform = Transform.Scale(rootPlane.Origin, Normalizedval);

                foreach (Polyline poly in list_vessel)
                {
                    // Polyline.Transform changes the polyline in place, so tempStep1PolyPt holds
                    // the same scaled objects as list_vessel.
                    poly.Transform(xform);
                    tempStep1PolyPt.Add(poly);

                }




                List<Line> trueLines = new List<Line>();
                List<Curve> allLines_container = new List<Curve>();
                List<Curve> finalplgons = new List<Curve>();


                //For Fixing the Poly Lines to Lines
                HashSet<Point3d> trueCumhash = new HashSet<Point3d>();


                // Only the drawn segments of each triangle are collected, so a triangle's third
                // side enters trueLines only if another triangle draws it. Because of this, the
                // mesh faces found below can span more than one triangle.
                foreach (Polyline p in tempStep1PolyPt)
                    trueLines.AddRange(p.GetSegments());

                foreach (Line ln in trueLines)
                {
                    // Midpoints are snapped to a grid of 0.01 times Size so that a segment shared
                    // by two triangles hashes to the same key and is kept only once.
                    if (trueCumhash.Add(DigitizePoint(ln.PointAt(0.5), 0.01 * Math.Abs(rootSize))))
                        allLines_container.Add(ln.ToNurbsCurve());
                }

                // CreateFromLines looks for closed loops in the line network, allowing faces of up
                // to 5 edges, with 0.01 of Size as tolerance. Math.Abs keeps that tolerance
                // positive for a negative Size.
                Mesh msh = Mesh.CreateFromLines(allLines_container.ToArray(), 5, 0.01 * Math.Abs(rootSize));
                if (msh == null) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Mesh Could Not Be Created from the Tiles"); return; }
                var mthMeshPts = msh.Vertices;

                // A triangular mesh face repeats its third vertex as D, so its outline has a
                // doubled point; a quad face gives four distinct corners, closed by returning to
                // A.
                foreach (MeshFace mMFace in msh.Faces)
                    finalplgons.Add(new PolylineCurve(new Point3d[] { mthMeshPts[mMFace.A], mthMeshPts[mMFace.B], mthMeshPts[mMFace.C], mthMeshPts[mMFace.D], mthMeshPts[mMFace.A] }).ToNurbsCurve());

                DA.SetDataList(0, finalplgons);


            }



        }

        /// <summary>
        /// This is a weighted average with the golden ratio on a and 1 on b. Because 1 plus the
        /// ratio equals its square, the point lies 1/phi squared, about 0.382, of the way from a to
        /// b. For example, a at 0 and b at 1 gives 0.382.
        /// </summary>
        public Point3d phi(Point3d a, Point3d b)
        {
            double goldenRatio = (1 + Math.Sqrt(5)) / 2;
            Point3d qPt = (goldenRatio * a + b) / (1 + goldenRatio);

            return qPt;
        }

        /// <summary>
        /// Rounds each coordinate to the nearest multiple of Scope. With Scope 0.01, 0.1234 becomes
        /// 0.12 and 0.1251 becomes 0.13; exact ties such as 0.125 go to the even multiple, 0.12,
        /// under Math.Round's default.
        /// </summary>
        public Point3d DigitizePoint(Point3d pt, double Scope)
        {
            double x = pt.X;
            double y = pt.Y;
            double z = pt.Z;

            double newx = Scope * Math.Round(x / Scope);
            double newy = Scope * Math.Round(y / Scope);
            double newz = Scope * Math.Round(z / Scope);


            return new Point3d(newx, newy, newz);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.penrose; }
        }

        public override GH_Exposure Exposure
        {
            // septenary places the component in the seventh section of its panel.
            get { return GH_Exposure.septenary; }
        }
        /// <summary>
        /// Grasshopper identifies the component in saved definitions by this GUID, so it must stay
        /// unchanged.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("e07a9690-7d9e-4683-a19c-4964cb45d148"); }
        }
    }
}
