using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Parakeet
{
    /// <summary>
    /// Grasshopper component that lays a running-bond brick pattern over a surface's unit parameter
    /// grid. Bricks are two cells wide, and alternate rows shift by one cell with half bricks at
    /// both ends.
    /// </summary>
    public class Brick01 : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public Brick01()
          : base("Brick Type A", "Brick A",
              "Creates Bricks as closed polylines (Cell) on a Surface",
              "Parakeet", "Tiling")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddSurfaceParameter("Base Surface", "S", "Base Surface", GH_ParamAccess.item);
            pManager.AddIntegerParameter("U Count", "U", "Number of repetitions in Base surface U direction", GH_ParamAccess.item, 15);
            pManager.AddIntegerParameter("V Count", "V", "Number of repetitions in Base surface V direction", GH_ParamAccess.item, 15);
            pManager.AddNumberParameter("Offset Distance", "D", "Offset Distance", GH_ParamAccess.item, 0);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddCurveParameter("Bricks", "B", "Bricks as cell", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The component stops here with only a warning when the check fails, and the output
            // stays unset.
            ArabesquePattern.Time TC = new ArabesquePattern.Time();
            if (TC.TimeChecking() == false)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, TC.GetMessage());
                return;
            }
                List<Curve> B = new List<Curve>();
            Surface[] BaseSurface = new Surface[1];
            int uc = 10;
            int vc = 10;
            double offd = 0.5;

            if (!DA.GetData(0, ref BaseSurface[0])) return;
            if (!DA.GetData(1, ref uc)) return;
            if (!DA.GetData(2, ref vc)) return;
            if (!DA.GetData(3, ref offd)) return;

            // A count of zero would lead to a division by zero in the grid step below, and a
            // negative one to a step that never reaches 1. In either case, or with no surface, the
            // output is set to an empty list.
            if (uc <= 0 || vc <= 0 || BaseSurface[0] == null)
            {
                DA.SetDataList(0, B);
                return;
            }

            Interval U = new Interval(0, 1);
            Interval V = new Interval(0, 1);
            List<Polyline> PolyBrickLines = new List<Polyline>();

            List<Curve> OffsetCrvs = new List<Curve>();
            List<Curve> B01 = new List<Curve>();


            // Reparameterising both directions to 0..1 lets the grid use the steps 1/uc and 1/vc
            // directly. This changes the domain of the surface object passed in.
            BaseSurface[0].SetDomain(0, U);
            BaseSurface[0].SetDomain(1, V);

            // The array has one extra slot in each direction. The bound half a step past 1 lets
            // the last sample land on 1.0 despite floating-point drift, giving uc+1 by vc+1
            // points. For example, uc = 4 samples u at 0, 0.25, 0.5, 0.75 and 1.
            Point3d[,] BasePts = new Point3d[uc + 2, vc + 2];
            int counter01 = 0;
            for (double i = 0; i < 1 + 0.5 / uc; i = i + 1.0 / uc)
            {
                int counter02 = 0;
                for (double j = 0; j < 1 + 0.5 / vc; j = j + 1.0 / vc)
                {
                    BasePts[counter01, counter02] = BaseSurface[0].PointAt(i, j);
                    counter02++;
                }
                counter01++;
            }

            Point3d[] Pts = new Point3d[5];
            // Rows are handled in pairs. Row j holds bricks that start at cell 0, and row j+1
            // holds the offset bricks.
            for (int j = 0; j < vc + 1; j = j + 2)
            {
                if (!(j + 1 > vc))
                {
                    for (int i = 0; i <= uc - 1; i = i + 2)
                    {
                        // A brick two cells wide fits while i+1 < uc. With an odd uc, the last
                        // column gets a brick one cell wide instead.
                        if (i + 1 < uc)
                        {
                            Pts[0] = BasePts[i, j];
                            Pts[1] = BasePts[i + 2, j];
                            Pts[2] = BasePts[i + 2, j + 1];
                            Pts[3] = BasePts[i, j + 1];
                            Pts[4] = Pts[0];
                            PolyBrickLines.Add(new Polyline(Pts));
                        }
                        else
                        {
                            Pts[0] = BasePts[i, j];
                            Pts[1] = BasePts[i + 1, j];
                            Pts[2] = BasePts[i + 1, j + 1];
                            Pts[3] = BasePts[i, j + 1];
                            Pts[4] = Pts[0];
                            PolyBrickLines.Add(new Polyline(Pts));
                        }
                    }
                }

                // For an even uc, the offset row is a half brick at each end with full bricks in
                // between. For example, uc = 4 gives cells 0–1, 1–3 and 3–4.
                if (j + 1 < vc && uc % 2 == 0)
                {
                    Pts[0] = BasePts[0, j + 1];
                    Pts[1] = BasePts[1, j + 1];
                    Pts[2] = BasePts[1, j + 2];
                    Pts[3] = BasePts[0, j + 2];
                    Pts[4] = BasePts[0, j + 1];
                    PolyBrickLines.Add(new Polyline(Pts));

                    for (int i = 1; i <= uc - 2; i = i + 2)
                    {
                        Pts[0] = BasePts[i, j + 1];
                        Pts[1] = BasePts[i + 2, j + 1];
                        Pts[2] = BasePts[i + 2, j + 2];
                        Pts[3] = BasePts[i, j + 2];
                        Pts[4] = BasePts[i, j + 1];
                        PolyBrickLines.Add(new Polyline(Pts));
                    }

                    Pts[0] = BasePts[uc - 1, j + 1];
                    Pts[1] = BasePts[uc, j + 1];
                    Pts[2] = BasePts[uc, j + 2];
                    Pts[3] = BasePts[uc - 1, j + 2];
                    Pts[4] = BasePts[uc - 1, j + 1];
                    PolyBrickLines.Add(new Polyline(Pts));

                }

                // For an odd uc, the offset row starts with a half brick and its full bricks run
                // to column uc, so there is no closing half brick.
                if (j + 1 < vc && uc % 2 == 1)
                {
                    Pts[0] = BasePts[0, j + 1];
                    Pts[1] = BasePts[1, j + 1];
                    Pts[2] = BasePts[1, j + 2];
                    Pts[3] = BasePts[0, j + 2];
                    Pts[4] = BasePts[0, j + 1];
                    PolyBrickLines.Add(new Polyline(Pts));

                    for (int i = 1; i <= uc - 2; i = i + 2)
                    {
                        Pts[0] = BasePts[i, j + 1];
                        Pts[1] = BasePts[i + 2, j + 1];
                        Pts[2] = BasePts[i + 2, j + 2];
                        Pts[3] = BasePts[i, j + 2];
                        Pts[4] = BasePts[i, j + 1];
                        PolyBrickLines.Add(new Polyline(Pts));
                    }
                }
            }

            #region Offset

            // Only a positive distance triggers an offset. Zero or a negative value returns the
            // unshrunk outlines.
            if (offd > 0)
            {
                foreach (Polyline p in PolyBrickLines)
                {
                    double CPU, CPV;
                    BaseSurface[0].ClosestPoint(p.CenterPoint(), out CPU, out CPV);

                    // Each outline is offset in a plane through its centre, normal to the surface
                    // at the closest point to that centre. The value -1 * offd moves the outline
                    // inwards. A single planar offset can only follow a brick that is roughly
                    // flat.
                    OffsetCrvs.AddRange
                        (
                        p.ToPolylineCurve()
                        .Offset
                        (
                        new Plane
                        (p.CenterPoint(), BaseSurface[0].NormalAt(CPU, CPV)), -1 * offd, 0.01, CurveOffsetCornerStyle.None
                        ) ?? new Curve[0]
                        );

                    if(OffsetCrvs != null)
                    {
                        // Joining and then clearing for each brick keeps the offset pieces of one
                        // brick from joining with those of another.
                        B01.AddRange(Curve.JoinCurves(OffsetCrvs));
                        OffsetCrvs.Clear();
                    }
                    


                }
                B = B01;
            }
            else
            {
                foreach (Polyline p in PolyBrickLines)
                {
                    B.Add(p.ToPolylineCurve());
                }
            }

            #endregion

            DA.SetDataList(0, B);
        }

        /// <summary>
        /// The exposure level groups this component with the other brick tiling component on the
        /// panel.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources._00_br1;
            }
        }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.senary;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("ea47d3fb-69f7-4320-b299-50157b43b357"); }
        }
    }
}
