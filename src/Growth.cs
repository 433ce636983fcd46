using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;

namespace Parakeet
{
    /// <summary>
    /// This class will be instantiated on demand by the Script Component.
    /// </summary>
    public class Growth : Grasshopper.Kernel.GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear,
        /// Subcategory the panel. If you use non-existing tab or panel names,
        /// new tabs/panels will automatically be created.
        /// </summary>
        public Growth()
          : base("Venation", "Venation",
            "Generates a Venetaion [Branching] Network of Curves among a List of Points",
            "Parakeet", "Pattern Generation")
        {

        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Venation Points", "P", "Points to Create Venation Network", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Root Indeces", "SPi", "Indexes of Points in [P] to be considered as Veneation Roots", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Branch Count", "B", "Maximum number of New Branches on each point", GH_ParamAccess.item, 3);
            pManager.AddNumberParameter("Cut Off Distance", "C", "Maximum Distance that each points explores to create a New Branch", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Iterations", "Itrs", "Number of Calculation iterations", GH_ParamAccess.item, 120);

        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddLineParameter("Venation Pattern", "V", "Venation Pattern", GH_ParamAccess.list);

        }
        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {

            #region Inputs /outputs


            //Neccessery Initialization
            List<Point3d> pts = new List<Point3d>();
            List<int> rtInd = new List<int>();
            double cut = 1d;
            int iterations = 20;
            int maxBranching = 2;
            

            #endregion
            #region Inputs Accessing
            if (!DA.GetDataList(0, pts)) return;
            if (!DA.GetDataList(1, rtInd)) return;
            if (!DA.GetData(2, ref maxBranching)) return;
            if (!DA.GetData(3, ref cut)) return;
            if (!DA.GetData(4, ref iterations)) return;

            #endregion
            #region Variables
            // Duplicate roots must be dropped before the removal loop below, or the same index
            // would be removed twice and shift the wrong point out of FInd.
            HashSet<int> hs = new HashSet<int>();
            foreach (var item in rtInd)
            {
                hs.Add(item);

            }
            rtInd.Clear();
            rtInd.AddRange(hs);
            List<int> SstrtInd = new List<int>();
            for (int i = 0; i < rtInd.Count; i++)
            {
                // Out-of-range root indices are discarded here so pts[...] and the RemoveAt
                // offsets never go outside the list; an empty or all-invalid root list leaves
                // FInd2 empty and the loop outputs nothing.
                if (rtInd[i] >= 0 && rtInd[i] < pts.Count)
                {
                    SstrtInd.Add(rtInd[i]);
                }

            }
            int[] Ad = SstrtInd.ToArray();
            // Ascending order is required by the offset arithmetic in the removal loop.
            Array.Sort(Ad);
            rtInd.Clear();
            rtInd.AddRange(Ad);

            // here lets get the index of nuttrients that we are not going to remove from the list
            List<int> FInd = new List<int>();
            List<int> FInd1 = new List<int>();
            List<int> FInd2 = new List<int>();//the hunters will be restored in this list
            List<int> FInd3 = new List<int>();
            FInd2.AddRange(rtInd);
            //this is a list representing all the indexes of original list of nutrients
            for (int i = 0; i < pts.Count; i++)
            {
                FInd.Add(i);
            }
            for (int RL = 0; RL < rtInd.Count; RL++)
            {
                // Roots are sorted ascending and unique, so after RL removals every earlier root
                // has shifted the list left by one; subtracting RL gives the current position.
                // Example: roots {2,5} on 8 points remove index 2, then index 5-1=4, which holds
                // original 5.
                FInd.RemoveAt(rtInd[RL] - RL);
            }

            List<Line> ln = new List<Line>();
            List<Line> ln1 = new List<Line>();
            List<Line> ln2 = new List<Line>();
            int count = 0;


            #endregion
            #region Loop
            for (int i = 0; i < iterations; i++)
            {
                //Method
                for (int R = 0; R < FInd2.Count; R++)
                {
                    // Once no free points remain, the remaining hunters and rounds add nothing.
                    if (FInd2.Count > 0 && FInd.Count > 0)
                    {

                        // FInd is replaced after every hunter, so later hunters in the same round
                        // cannot reach points already taken by earlier ones.
                        ln.AddRange(ClP(pts[FInd2[R]], FInd, pts, maxBranching, cut));
                        ln1.AddRange(ln);
                        ln2.AddRange(ln);
                        FInd1.AddRange(newFoods(ln, pts, FInd));
                        FInd.Clear();
                        FInd.AddRange(FInd1);
                        FInd1.Clear();
                        ln.Clear();

                        count += 1;
                    }
                }
                // The end points of this round's lines become the only hunters of the next round;
                // older hunters do not grow again.
                FInd3.AddRange(newHunters(ln1, pts));
                FInd2.Clear();
                FInd2.AddRange(FInd3);
                FInd3.Clear();
                ln1.Clear();

            }

            #endregion


            #region OutputAssignement

            DA.SetDataList(0, ln2);

            #endregion

        }
        #region MethodForLoops
        public List<int> newHunters(List<Line> LstLn, List<Point3d> x)
        {
            List<int> HunterInd = new List<int>();
            List<Point3d> p = new List<Point3d>();
            for (int i = 0; i < LstLn.Count; i++)
            {
                p.Add(LstLn[i].PointAt(1));

            }
            for (int l = 0; l < p.Count; l++)
            {
                for (int v = 0; v < x.Count; v++)
                {
                    // Points are matched back to indices by distance under 0.01, so two input
                    // points closer than that both become hunters for one line end.
                    if (p[l].DistanceTo(x[v]) < 0.01)
                    {
                        HunterInd.Add(v);
                    }
                }

            }
            var sortArr = HunterInd.ToArray();
            Array.Sort(sortArr);
            List<int> ListOnly = new List<int>();
            ListOnly.AddRange(sortArr);

            return ListOnly;

        }
        public List<int> newFoods(List<Line> LstLn, List<Point3d> x, List<int> OLDFInd)
        {
            List<int> FoodInd = new List<int>();
            List<int> Fi = new List<int>();

            //try to find the index of food that is going to become hunter and then remove it from our startig list for food
            Fi.AddRange(newHunters(LstLn, x));
            // Outer loop repeats the same removals; List.Remove drops only the first match and
            // does nothing when the index is absent.
            for (int i = 0; i < OLDFInd.Count; i++)
            {
                for (int h = 0; h < Fi.Count; h++)
                {
                    // This mutates the caller's list, which is FInd itself; the caller then clears
                    // FInd and refills it from the returned copy.
                    OLDFInd.Remove(Fi[h]);
                }

            }
            FoodInd.AddRange(OLDFInd);

            return FoodInd;

        }



        /// <summary>
        /// Returns up to Brch lines from p to the nearest candidate points, keeping only those
        /// strictly closer than Cnd; Brch of zero or less yields no lines.
        /// </summary>
        public List<Line> ClP(Point3d p, List<int> IndF1, List<Point3d> Tt, int Brch, double Cnd)
        {
            //process check close points directed to all the points in the list
            List<Line> shortLstLn = new List<Line>();
            List<double> disP = new List<double>();
            List<int> Indx = new List<int>();
            List<Point3d> FilteredList = new List<Point3d>();

            for (int h = 0; h < IndF1.Count; h++)
            {
                FilteredList.Add(Tt[IndF1[h]]);
            }

            for (int i = 0; i < FilteredList.Count; i++)
            {
                disP.Add(p.DistanceTo(FilteredList[i]));
                Indx.Add(i);
            }


            //another loop to create the correct lines
            double[] arrDB;
            int[] arrInt;
            arrDB = disP.ToArray();
            arrInt = Indx.ToArray();
            // Sorts distances and carries the positions along, so arrInt lists FilteredList
            // positions from nearest to farthest.
            Array.Sort(arrDB, arrInt);

            for (int l = 0; l < Brch; l++)
            {
                // The length check covers Brch larger than the number of free points.
                if (l < arrInt.Length && p.DistanceTo(FilteredList[arrInt[l]]) < Cnd)
                {
                    shortLstLn.Add(new Line(p, FilteredList[arrInt[l]]));
                }

            }
            return shortLstLn;
        }






        #endregion

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get { return Parakeet.Properties.Resources.growth2; }
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.quarternary; }
        }


        /// <summary>
        /// Each component must have a unique Guid to identify it. 
        /// It is vital this Guid doesn't change otherwise old ghx files 
        /// that use the old ID will partially fail during loading.
        /// </summary>
        public override Guid ComponentGuid
        {
            // This Guid identifies the component in saved files and must stay fixed.
            get { return new Guid("b323bb78-240b-424e-8ced-2e69dd1e1892"); }
        }
    }
}
