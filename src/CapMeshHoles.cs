/*
 * Fills the holes of every input mesh and returns those same mesh objects, changed in place.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Parakeet
{
    public class CapMeshHoles : GH_Component
    {
        public CapMeshHoles()
          : base("MeshCap", "MeshCap",
              "Caps all holes by covering Naked Edges",
              "Parakeet", "Mesh")
        {
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddMeshParameter("Mesh", "M", "Mesh to Cap", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddMeshParameter("Meshes", "M", "Capped Mesh", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // A false TimeChecking result ends the solve with a warning and no output.
            ArabesquePattern.Time Time = new ArabesquePattern.Time();
            if (!Time.TimeChecking())
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, Time.GetMessage());
                return;
            }
            var meshList = new List<Mesh>();
            var cappedMesh = new List<Mesh>();
            // When the mesh list cannot be read, the solve ends with no output.
            if (!DA.GetDataList(0, meshList)) return;

            foreach (var cMesh in meshList)
            {
                // FillHoles works on the mesh itself, and that same instance goes to the output.
                // The output therefore holds the input objects after filling, and input order is
                // kept.
                cMesh.FillHoles();
                cappedMesh.Add(cMesh);
            }
            DA.SetDataList(0, cappedMesh);
        }
        protected override System.Drawing.Bitmap Icon =>
             Properties.Resources._00_CapMesh;

        public override Guid ComponentGuid => new Guid("3604fc01-b012-4045-a7cc-233c86850cae");
    }
}
