using System;
using System.Collections.Generic;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;

namespace Parakeet
{
    /// <summary>
    /// Grasshopper component that splits a Brep into vertices, edges and faces and outputs nine
    /// adjacency trees, each keyed by the index of the element it describes.
    /// </summary>
    public class BrepTopology : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public BrepTopology()
          : base("Brep Topology", "Brep Topology",
              "Retrieves full topology of Brep",
              "Parakeet", "Surface")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBrepParameter("Brep", "B", "Brep", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddPointParameter("Vertices", "V", "Brep Vertices as Points", GH_ParamAccess.list);
            pManager.AddCurveParameter("Edges", "E", "Brep edges as Curves", GH_ParamAccess.list);
            pManager.AddBrepParameter("Faces", "F", "Brep Faces as individual Surfaces", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Point | Point Topology", "PP", "For each Point, Indices of Points connecting to it", GH_ParamAccess.tree);
            pManager.AddIntegerParameter("Point | Line Topology", "PL", "For each Point, Indices of Lines connecting to it", GH_ParamAccess.tree);
            pManager.AddIntegerParameter("Point | Face Topology", "PF", "For each Point, Indices of Brep Faces connecting to it", GH_ParamAccess.tree);
            
            pManager.AddIntegerParameter("Line | Point Topology", "LP", "For each Line, Indices of Points connecting to it", GH_ParamAccess.tree);
            pManager.AddIntegerParameter("Line | Line Topology", "LL", "For each Line, Indices of Lines connecting to it", GH_ParamAccess.tree);
            pManager.AddIntegerParameter("Line | Face Topology", "LF", "For each Line, Indices of Faces connecting to it", GH_ParamAccess.tree);
            
            pManager.AddIntegerParameter("Face | Point Topology", "FP", "For each Face, Indices of Points connecting to it", GH_ParamAccess.tree);
            pManager.AddIntegerParameter("Face | Line Topology", "FL", "For each Face, Indices of Lines connecting to it", GH_ParamAccess.tree);
            pManager.AddIntegerParameter("Face | Face Topology", "FF", "For each Face, Indices of Faces connecting to it", GH_ParamAccess.tree);

        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            ArabesquePattern.Time TC = new ArabesquePattern.Time();
            // The component stops here with only a warning when the check fails, so no outputs are
            // set on that run.
            if(TC.TimeChecking() == false)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, TC.GetMessage());
                return;
            }
                Brep B01 = new Brep();
            if (!DA.GetData(0, ref B01)) return;

            // Culling runs before any index is read, so the vertex, edge and face indices in every
            // output tree refer to the culled Brep.
            B01.CullUnused2dCurves();
            B01.CullUnused3dCurves();
            B01.CullUnusedEdges();
            B01.CullUnusedFaces();
            B01.CullUnusedLoops();
            B01.CullUnusedSurfaces();
            B01.CullUnusedTrims();
            B01.CullUnusedVertices();

            List<Point3d> V01 = new List<Point3d>();
            // V01 follows the order of B01.Vertices, and the index loops below that run to
            // B01.Vertices.Count rely on that.
            foreach (Point3d v0 in B01.DuplicateVertices())
            {
                V01.Add(v0);
            }
            DA.SetDataList(0, V01);

            List<Curve> E01 = new List<Curve>();
            E01.AddRange(B01.DuplicateEdgeCurves());
            DA.SetDataList(1, E01);

            List<Brep> F01 = new List<Brep>();
            foreach( BrepFace f0 in B01.Faces)
            {
                // Each face is duplicated with its trims, so the outputs are trimmed single-face
                // Breps rather than the untrimmed underlying surfaces.
                F01.Add(f0.DuplicateFace(true));
            }
            DA.SetDataList(2, F01);

            var LF = new DataTree<int>();
            for (int i = 0; i < B01.Edges.Count; i++)
            {
                // The branch path is the edge index, so branch {i} of LF holds the face indices
                // that edge i borders.
                LF.AddRange(B01.Edges[i].AdjacentFaces(), new GH_Path(i));
            }

            var LP = new DataTree<int>();
            for (int i = 0; i < B01.Edges.Count; i++)
            {
                for (int j = 0; j < B01.Vertices.Count; j++)
                {
                    // Vertices and edge ends are matched within a 0.01 tolerance, so an end point
                    // that differs from its vertex by rounding still matches.
                    if (B01.Edges[i].PointAtEnd.DistanceTo(V01[j]) < 0.01 || B01.Edges[i].PointAtStart.DistanceTo(V01[j]) < 0.01)
                    {
                        LP.Add(j, new GH_Path(i));
                    }
                }
            }

            var LL = new DataTree<int>();
            for (int i = 0; i < B01.Edges.Count; i++)
            {
                for (int j = 0; j < B01.Edges.Count; j++)
                {
                    // Two edges count as touching when any pair of their end points coincides
                    // within 0.01. The i != j test leaves an edge out of its own list even when
                    // the edge is closed.
                    if ((B01.Edges[i].PointAtEnd.DistanceTo(B01.Edges[j].PointAtEnd) < 0.01
                        || B01.Edges[i].PointAtStart.DistanceTo(B01.Edges[j].PointAtEnd) < 0.01
                        || B01.Edges[i].PointAtEnd.DistanceTo(B01.Edges[j].PointAtStart) < 0.01
                        || B01.Edges[i].PointAtStart.DistanceTo(B01.Edges[j].PointAtStart) < 0.01)
                        && i != j)
                    {
                        LL.Add(j, new GH_Path(i));
                    }
                }
            }
            


           
            var PL = new DataTree<int>();
            for (int i = 0; i < V01.Count; i++)
            {
                for (int j = 0; j < B01.Edges.Count; j++)
                {
                    // Each vertex gets its branch only when at least one edge end matches it, so a
                    // vertex with no match produces no branch at all.
                    if (V01[i].DistanceTo(B01.Edges[j].PointAtEnd) < 0.01 || V01[i].DistanceTo(B01.Edges[j].PointAtStart) < 0.01)
                    {
                        PL.Add(j, new GH_Path(i));
                    }
                }
            }

            var PP = new DataTree<int>();
            // Neighbours are found through the shared edges in PL, so a vertex that two edges
            // reach is added once per edge. For example, when two edges both run between vertices
            // 0 and 3, branch {0} holds 3 twice.
            for (int i = 0; i < PL.BranchCount; i++)
            {
                foreach (int j in PL.Branch(i))
                {
                    for (int k = 0; k < B01.Vertices.Count; k++)
                    {
                        // This test leaves the vertex out of its own list. The vertex index is
                        // read from the path of branch i in PL, since a vertex with no edge has no
                        // branch there.
                        if (k != PL.Paths[i].Indices[0])
                        {
                            if (B01.Edges[j].PointAtEnd.DistanceTo(V01[k]) < 0.01 || B01.Edges[j].PointAtStart.DistanceTo(V01[k]) < 0.01)
                            {
                                PP.Add(k, PL.Paths[i]);
                            }
                        }
                    }
                }
            }

            var PF = new DataTree<int>();
            for (int i = 0; i < B01.Vertices.Count; i++)
            {
                for (int j = 0; j < B01.Faces.Count; j++)
                {
                    double u, v;
                    // The vertex is projected onto each face, and it counts only when the
                    // projection lies within 0.01 of it, so a vertex that projects onto a face it
                    // does not touch is not listed.
                    B01.Faces[j].ClosestPoint(V01[i], out u, out v);
                    // Boundary and Interior both count as touching here. FP below accepts only
                    // Boundary.
                    if (B01.Faces[j].PointAt(u, v).DistanceTo(V01[i]) < 0.01 && (B01.Faces[j].IsPointOnFace(u, v) == PointFaceRelation.Boundary || B01.Faces[j].IsPointOnFace(u, v) == PointFaceRelation.Interior))
                    {
                        PF.Add(j, new GH_Path(i));
                    }
                }
            }

            var FP = new DataTree<int>();
            for (int i = 0; i < B01.Faces.Count; i++)
            {
                for (int j = 0; j < B01.Vertices.Count; j++)
                {
                    double u, v;
                    B01.Faces[i].ClosestPoint(V01[j], out u, out v);
                    // Only Boundary counts here, for a vertex within 0.01 of its projection. A
                    // vertex whose projection lands strictly inside the face is not listed, unlike
                    // in PF.
                    if (B01.Faces[i].PointAt(u, v).DistanceTo(V01[j]) < 0.01 && B01.Faces[i].IsPointOnFace(u, v) == PointFaceRelation.Boundary)
                    {
                        FP.Add(j, new GH_Path(i));
                    }
                }
            }

            var FL = new DataTree<int>();
            for (int i=0; i<B01.Faces.Count; i++)
            {
                FL.AddRange(B01.Faces[i].AdjacentEdges(), new GH_Path(i));
            }

            var FF = new DataTree<int>();
            for (int i = 0; i < B01.Faces.Count; i++)
            {
                FF.AddRange(B01.Faces[i].AdjacentFaces(), new GH_Path(i));
            }


            // The output indices 3 to 11 must follow the order of RegisterOutputParams: PP, PL,
            // PF, LP, LL, LF, FP, FL, FF.
            DA.SetDataTree(3, PP);
            DA.SetDataTree(4, PL);
            DA.SetDataTree(5, PF);
            DA.SetDataTree(6, LP);
            DA.SetDataTree(7, LL);
            DA.SetDataTree(8, LF);
            DA.SetDataTree(9, FP);
            DA.SetDataTree(10, FL);
            DA.SetDataTree(11, FF);

        }


        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // This GUID identifies the component in saved definitions.
            get { return new Guid("9c8570f0-ff74-4604-9b6e-c97341f44888"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.deBREP;
            }
        }
    }
}
