/*
 * Finds, for each query point, the N nearest points of a second cloud using a k-d tree, and
 * returns those points with their cloud indices. SolveInstance reads the inputs and hands them to
 * ClosestPoints. It then turns the two parallel nested lists that come back into data trees, where
 * branch {i} holds the results for query point i. ClosestPoints converts both point lists to
 * coordinate arrays, builds one tree over the cloud per call, and queries it once per query point.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using Grasshopper.Kernel.Data;
using ArabesquePattern;
using Accord.Collections;
using System.Linq;
using Grasshopper;

namespace Parakeet
{
    public class ClosestPointKD : GH_Component
    {
      public ClosestPointKD() : base("Fast Closest Points", "FCPs", "Finds closest points in a point collection [a Faster Method] ", "Parakeet", "Util") { }

      protected override void RegisterInputParams(GH_InputParamManager pManager)
      {
        pManager.AddPointParameter("Points", "P", "Points to search from", GH_ParamAccess.list);
        pManager.AddPointParameter("Cloud", "C", "Points to search", GH_ParamAccess.list);
        pManager.AddIntegerParameter("Number", "N", "the number Of closest points to find", GH_ParamAccess.item, 1);
      }

      protected override void RegisterOutputParams(GH_OutputParamManager pManager)
      {
        pManager.AddPointParameter("Neighbour Points", "CP", "Points in 'C' closest to 'P'", GH_ParamAccess.tree);
        pManager.AddIntegerParameter("Index of Neighbour Points", "iCP", " index of Points in 'C' closest to 'P'", GH_ParamAccess.tree);

      }

      protected override void SolveInstance(IGH_DataAccess DA)
      {
        // Solving stops with the error message from Time whenever its TimeChecking call returns
        // false, before any input is read.
        ArabesquePattern.Time time = new ArabesquePattern.Time();
        if (!time.TimeChecking())
        {
          AddRuntimeMessage(GH_RuntimeMessageLevel.Error, time.GetMessage());
          return;
        }
        var ptsPTS = new List<Point3d>();
        var ptsCLD = new List<Point3d>();
        var num = 1;
        if (!DA.GetDataList(0, ptsPTS)) return;
        if (!DA.GetDataList(1, ptsCLD)) return;
        if (!DA.GetData(2, ref num)) return;
        // Both outputs have one inner list per query point, in input order, so index i in ptsOp
        // and indsOP refers to the same query point.
        ClosestPoints(ptsPTS, ptsCLD, num, out var ptsOp, out var indsOP);

        var dataPts = new DataTree<Point3d>();

        // Branch paths follow the query index: with 3 query points and N = 2 the tree holds {0},
        // {1} and {2}, with two points in each.
        for (int i = 0; i < ptsOp.Count; i++)
        {
          dataPts.AddRange(ptsOp[i], new GH_Path(i));
        }

        var dataInds = new DataTree<int>();

        for (int i = 0; i < indsOP.Count; i++)
        {
          dataInds.AddRange(indsOP[i], new GH_Path(i));
        }



        DA.SetDataTree(0, dataPts);
        DA.SetDataTree(1, dataInds);
      }
      public void ClosestPoints(List<Point3d> Pts, List<Point3d> Cloud, int num, out List<List<Point3d>> OpPts, out List<List<int>> OpInds)
      {
        var QPts = new List<List<Point3d>>();
        var QInds = new List<List<int>>();
        var RPts = new double[Pts.Count][];
        for (int i = 0; i < Pts.Count; i++)
        {
          RPts[i] = new double[] { Pts[i].X, Pts[i].Y, Pts[i].Z };
          QPts.Add(new List<Point3d>());
          QInds.Add(new List<int>());
        }
        // Cloud coordinates become the tree's key vectors; the matching entry of dts, which is the
        // point's position in Cloud, is stored as each node's value.
        var Data = new double[Cloud.Count][];
        for (int i = 0; i < Cloud.Count; i++) Data[i] = new double[] { Cloud[i].X, Cloud[i].Y, Cloud[i].Z };
        var dts = Enumerable.Range(0, Cloud.Count).ToArray();


        // The tree is rebuilt on every call, so a changed cloud needs no extra handling.
        var kdTree = KDTree.FromData(Data, dts);

        for (int i = 0; i < RPts.Length; i++)
        {
          // result.Count, not num, bounds the inner loop, so each inner list holds however many
          // neighbours the tree returns for that query.
          var result = kdTree.Nearest(RPts[i], num);
          for (int j = 0; j < result.Count; j++)
          {
            KDTreeNode<int> node = result[j].Node;
            // Because the node value is the original cloud index, Cloud[index] gives back the
            // exact input point, and duplicate cloud points keep distinct indices.
            var index = node.Value; // retrieve the index
            QInds[i].Add(index);
            QPts[i].Add(Cloud[index]);
          }

        }
        OpPts = QPts;
        OpInds = QInds;
        return;
      }
      protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.ClosestPoint_KDtree; }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("3ddc45e7-a2c9-4aa0-9541-c2ff287a9559"); }
        }
    }
}
