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
                Brep brep = new Brep();
            if (!DA.GetData(0, ref brep)) return;

            // Culling runs before any index is read, so the vertex, edge and face indices in every
            // output tree refer to the culled Brep.
            brep.CullUnused2dCurves();
            brep.CullUnused3dCurves();
            brep.CullUnusedEdges();
            brep.CullUnusedFaces();
            brep.CullUnusedLoops();
            brep.CullUnusedSurfaces();
            brep.CullUnusedTrims();
            brep.CullUnusedVertices();

            List<Point3d> vertices = new List<Point3d>();
            // The vertices list follows the order of brep.Vertices, and the index loops below that
            // run to brep.Vertices.Count rely on that.
            foreach (Point3d vertex in brep.DuplicateVertices())
            {
                vertices.Add(vertex);
            }
            DA.SetDataList(0, vertices);

            List<Curve> edges = new List<Curve>();
            edges.AddRange(brep.DuplicateEdgeCurves());
            DA.SetDataList(1, edges);

            List<Brep> faces = new List<Brep>();
            foreach( BrepFace face in brep.Faces)
            {
                // Each face is duplicated with its trims, so the outputs are trimmed single-face
                // Breps rather than the untrimmed underlying surfaces.
                faces.Add(face.DuplicateFace(true));
            }
            DA.SetDataList(2, faces);

            var LF = new DataTree<int>();
            for (int i = 0; i < brep.Edges.Count; i++)
            {
                // The branch path is the edge index, so branch {i} of LF holds the face indices
                // that edge i borders.
                LF.AddRange(brep.Edges[i].AdjacentFaces(), new GH_Path(i));
            }

            var LP = new DataTree<int>();
            for (int i = 0; i < brep.Edges.Count; i++)
            {
                for (int j = 0; j < brep.Vertices.Count; j++)
                {
                    // Vertices and edge ends are matched within a 0.01 tolerance, so an end point
                    // that differs from its vertex by rounding still matches.
                    if (brep.Edges[i].PointAtEnd.DistanceTo(vertices[j]) < 0.01 || brep.Edges[i].PointAtStart.DistanceTo(vertices[j]) < 0.01)
                    {
                        LP.Add(j, new GH_Path(i));
                    }
                }
            }

            var LL = new DataTree<int>();
            for (int i = 0; i < brep.Edges.Count; i++)
            {
                for (int j = 0; j < brep.Edges.Count; j++)
                {
                    // Two edges count as touching when any pair of their end points coincides
                    // within 0.01. The i != j test leaves an edge out of its own list even when
                    // the edge is closed.
                    if ((brep.Edges[i].PointAtEnd.DistanceTo(brep.Edges[j].PointAtEnd) < 0.01
                        || brep.Edges[i].PointAtStart.DistanceTo(brep.Edges[j].PointAtEnd) < 0.01
                        || brep.Edges[i].PointAtEnd.DistanceTo(brep.Edges[j].PointAtStart) < 0.01
                        || brep.Edges[i].PointAtStart.DistanceTo(brep.Edges[j].PointAtStart) < 0.01)
                        && i != j)
                    {
                        LL.Add(j, new GH_Path(i));
                    }
                }
            }
            


           
            var PL = new DataTree<int>();
            for (int i = 0; i < vertices.Count; i++)
            {
                for (int j = 0; j < brep.Edges.Count; j++)
                {
                    // Each vertex gets its branch only when at least one edge end matches it, so a
                    // vertex with no match produces no branch at all.
                    if (vertices[i].DistanceTo(brep.Edges[j].PointAtEnd) < 0.01 || vertices[i].DistanceTo(brep.Edges[j].PointAtStart) < 0.01)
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
                    for (int k = 0; k < brep.Vertices.Count; k++)
                    {
                        // This test leaves the vertex out of its own list. The vertex index is
                        // read from the path of branch i in PL, since a vertex with no edge has no
                        // branch there.
                        if (k != PL.Paths[i].Indices[0])
                        {
                            if (brep.Edges[j].PointAtEnd.DistanceTo(vertices[k]) < 0.01 || brep.Edges[j].PointAtStart.DistanceTo(vertices[k]) < 0.01)
                            {
                                PP.Add(k, PL.Paths[i]);
                            }
                        }
                    }
                }
            }

            var PF = new DataTree<int>();
            for (int i = 0; i < brep.Vertices.Count; i++)
            {
                for (int j = 0; j < brep.Faces.Count; j++)
                {
                    double u, v;
                    // The vertex is projected onto each face, and it counts only when the
                    // projection lies within 0.01 of it, so a vertex that projects onto a face it
                    // does not touch is not listed.
                    brep.Faces[j].ClosestPoint(vertices[i], out u, out v);
                    // Boundary and Interior both count as touching here. FP below accepts only
                    // Boundary.
                    if (brep.Faces[j].PointAt(u, v).DistanceTo(vertices[i]) < 0.01 && (brep.Faces[j].IsPointOnFace(u, v) == PointFaceRelation.Boundary || brep.Faces[j].IsPointOnFace(u, v) == PointFaceRelation.Interior))
                    {
                        PF.Add(j, new GH_Path(i));
                    }
                }
            }

            var FP = new DataTree<int>();
            for (int i = 0; i < brep.Faces.Count; i++)
            {
                for (int j = 0; j < brep.Vertices.Count; j++)
                {
                    double u, v;
                    brep.Faces[i].ClosestPoint(vertices[j], out u, out v);
                    // Only Boundary counts here, for a vertex within 0.01 of its projection. A
                    // vertex whose projection lands strictly inside the face is not listed, unlike
                    // in PF.
                    if (brep.Faces[i].PointAt(u, v).DistanceTo(vertices[j]) < 0.01 && brep.Faces[i].IsPointOnFace(u, v) == PointFaceRelation.Boundary)
                    {
                        FP.Add(j, new GH_Path(i));
                    }
                }
            }

            var FL = new DataTree<int>();
            for (int i=0; i<brep.Faces.Count; i++)
            {
                FL.AddRange(brep.Faces[i].AdjacentEdges(), new GH_Path(i));
            }

            var FF = new DataTree<int>();
            for (int i = 0; i < brep.Faces.Count; i++)
            {
                FF.AddRange(brep.Faces[i].AdjacentFaces(), new GH_Path(i));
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
