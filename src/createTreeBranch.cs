using System;
using System.Collections.Generic;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;

namespace Parakeet
{
    public class createTreeBranch : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the createTreeBranch class.
        /// </summary>
        public createTreeBranch()
            : base("Construct Tree Branch", "TBranch",
                "creates a tree branch using a branch path and items",
                "Parakeet", "Util")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPathParameter("Branch Path", "BP", "Branch path", GH_ParamAccess.item);
            pManager.AddGenericParameter("Branch Items", "BI", "Branch Items", GH_ParamAccess.list);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Tree access lets the whole branch, path included, pass through as one output instead
            // of being flattened per item.
            pManager.AddGenericParameter("Tree Branch", "TB", "Tree Branch", GH_ParamAccess.tree);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            ArabesquePattern.Time Time = new ArabesquePattern.Time();
            if (!Time.TimeChecking())
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, Time.GetMessage());
                return;
            }
            List<object> inItems = new List<object>();
            var inPath = new GH_Path();
            // The path is read before the items, so a missing path leaves the output empty even
            // when items are connected.
            if (!DA.GetData(0, ref inPath)) return;
            if (!DA.GetDataList(1, inItems)) return;
            DataTree<object> dataTree = new DataTree<object>();
            // All items go under the single given path, in input order; an empty item list stops
            // at GetDataList, so no empty branch is ever output.
            dataTree.AddRange(inItems, inPath);
            DA.SetDataTree(0, dataTree);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources.CreateTreeBranch;

        public override Guid ComponentGuid => new Guid("89746a48-a947-49c9-88c2-90db45df1d6b");
    }
}
