// A plain stand-in for RhinoCommon, the SDK of the Rhino CAD program, which no registry serves.
// Every member here is called only by code behind the plug-in's expired time licence, so each
// has its caller's signature and is not supported; see the README.
using System;
using System.Collections.Generic;

namespace Rhino.Geometry
{
  public partial struct Point3d
  {
    /// <summary>
    /// Throws in this stub, while RhinoCommon applies the transform to the point in place.
    /// </summary>
    public void Transform(Transform xform) => throw new NotSupportedException();
  }

  public partial struct Vector3d
  {
    /// <summary>
    /// Rotate and Unitize throw here; in RhinoCommon they change the vector in place and return
    /// false when they cannot.
    /// </summary>
    public bool Rotate(double angleRadians, Vector3d rotationAxis) => throw new NotSupportedException();
    public bool Unitize() => throw new NotSupportedException();
  }

  public partial struct Line
  {
    public NurbsCurve ToNurbsCurve() => throw new NotSupportedException();
  }

  public partial struct Plane
  {
    public Plane(Point3d origin, Vector3d normal) => throw new NotSupportedException();
    public Plane(Point3d origin, Vector3d xDirection, Vector3d yDirection) => throw new NotSupportedException();
    public Vector3d Normal => throw new NotSupportedException();
  }

  public partial class Curve
  {
    /// <summary>
    /// Every Curve member in this block throws NotSupportedException, whereas RhinoCommon computes
    /// each result.
    /// </summary>
    public static Curve[] JoinCurves(IEnumerable<Curve> inputCurves) => throw new NotSupportedException();
    public static Curve CreateControlPointCurve(IEnumerable<Point3d> points, int degree) => throw new NotSupportedException();
    public NurbsCurve ToNurbsCurve() => throw new NotSupportedException();
    public bool ClosestPoint(Point3d testPoint, out double t) => throw new NotSupportedException();
    public bool ChangeClosedCurveSeam(double t) => throw new NotSupportedException();
    public Curve ToArcsAndLines(double tolerance, double angleTolerance, double minimumLength, double maximumLength) => throw new NotSupportedException();
    public bool TryGetPolyline(out Polyline polyline) => throw new NotSupportedException();
    public bool TryGetPlane(out Plane plane) => throw new NotSupportedException();
    public Curve[] DuplicateSegments() => throw new NotSupportedException();
    public Curve[] Split(IEnumerable<double> t) => throw new NotSupportedException();
    public bool Rotate(double angleRadians, Vector3d rotationAxis, Point3d rotationCenter) => throw new NotSupportedException();
    public Curve DuplicateCurve() => throw new NotSupportedException();
    public bool Translate(Vector3d translationVector) => throw new NotSupportedException();
    public Curve ExtendOnSurface(CurveEnd side, Surface surface) => throw new NotSupportedException();
    public Curve[] Offset(Plane plane, double distance, double tolerance, CurveOffsetCornerStyle cornerStyle) => throw new NotSupportedException();
    public double GetLength() => throw new NotSupportedException();
    public Point3d PointAtNormalizedLength(double length) => throw new NotSupportedException();
    public bool Reverse() => throw new NotSupportedException();
    public double[] DivideByCount(int segmentCount, bool includeEnds, out Point3d[] points) => throw new NotSupportedException();
  }

  public class NurbsCurve : Curve
  {
    public List<Point3d> GrevillePoints() => throw new NotSupportedException();
  }

  public class Polyline : List<Point3d>
  {
    /// <summary>
    /// The constructor throws here, so no Polyline can be built; RhinoCommon's copies the given
    /// points.
    /// </summary>
    public Polyline(IEnumerable<Point3d> collection) => throw new NotSupportedException();
    public bool Transform(Transform xform) => throw new NotSupportedException();
    public Point3d CenterPoint() => throw new NotSupportedException();
    public Line[] GetSegments() => throw new NotSupportedException();
    public PolylineCurve ToPolylineCurve() => throw new NotSupportedException();
    public NurbsCurve ToNurbsCurve() => throw new NotSupportedException();
    public Polyline Duplicate() => throw new NotSupportedException();
  }

  public class Surface
  {
    public Point3d PointAt(double u, double v) => throw new NotSupportedException();
    public bool ClosestPoint(Point3d testPoint, out double u, out double v) => throw new NotSupportedException();
    public Vector3d NormalAt(double u, double v) => throw new NotSupportedException();
    public bool SetDomain(int direction, Interval domain) => throw new NotSupportedException();
  }

  public class NurbsSurface : Surface
  {
    public static NurbsSurface CreateFromPoints(IEnumerable<Point3d> points, int uCount, int vCount, int uDegree, int vDegree) => throw new NotSupportedException();
    public static NurbsSurface CreateFromCorners(Point3d corner1, Point3d corner2, Point3d corner3, Point3d corner4) => throw new NotSupportedException();
    public Brep ToBrep() => throw new NotSupportedException();
  }

  public class Brep
  {
    /// <summary>
    /// Every Brep member here throws, while RhinoCommon builds, queries and culls real boundary
    /// representations.
    /// </summary>
    public static Brep[] CreatePlanarBreps(Curve inputLoop, double tolerance) => throw new NotSupportedException();
    public BrepFaceList Faces => throw new NotSupportedException();
    public List<BrepEdge> Edges => throw new NotSupportedException();
    public List<BrepVertex> Vertices => throw new NotSupportedException();
    public bool CullUnused2dCurves() => throw new NotSupportedException();
    public bool CullUnused3dCurves() => throw new NotSupportedException();
    public bool CullUnusedEdges() => throw new NotSupportedException();
    public bool CullUnusedFaces() => throw new NotSupportedException();
    public bool CullUnusedLoops() => throw new NotSupportedException();
    public bool CullUnusedSurfaces() => throw new NotSupportedException();
    public bool CullUnusedTrims() => throw new NotSupportedException();
    public bool CullUnusedVertices() => throw new NotSupportedException();
    public Point3d[] DuplicateVertices() => throw new NotSupportedException();
    public Curve[] DuplicateEdgeCurves() => throw new NotSupportedException();
    public BoundingBox GetBoundingBox(bool accurate) => throw new NotSupportedException();
    public double GetArea() => throw new NotSupportedException();
  }

  public class BrepFace : Surface
  {
    public Brep DuplicateFace(bool duplicateMeshes) => throw new NotSupportedException();
    public PointFaceRelation IsPointOnFace(double u, double v) => throw new NotSupportedException();
    public int[] AdjacentEdges() => throw new NotSupportedException();
    public Brep Split(IEnumerable<Curve> curves, double tolerance) => throw new NotSupportedException();
    public int[] AdjacentFaces() => throw new NotSupportedException();
  }

  public class BrepFaceList : List<BrepFace>
  {
    public Brep ExtractFace(int faceIndex) => throw new NotSupportedException();
  }

  public class BrepEdge : Curve
  {
    public int[] AdjacentFaces() => throw new NotSupportedException();
  }

  public class BrepVertex
  {
  }

  public enum PointFaceRelation { Exterior, Interior, Boundary }

  public class Mesh
  {
    /// <summary>
    /// Mesh members throw in this stub; RhinoCommon builds meshes from lines and gives their
    /// vertices and faces.
    /// </summary>
    public static Mesh CreateFromLines(Curve[] lines, int maxFaceValence, double tolerance) => throw new NotSupportedException();
    public List<Point3d> Vertices => throw new NotSupportedException();
    public List<MeshFace> Faces => throw new NotSupportedException();
    public bool FillHoles() => throw new NotSupportedException();
  }

  public struct MeshFace
  {
    public int A => throw new NotSupportedException();
    public int B => throw new NotSupportedException();
    public int C => throw new NotSupportedException();
    public int D => throw new NotSupportedException();
  }

  public struct Transform
  {
    /// <summary>
    /// Every Transform factory here throws, whereas RhinoCommon returns the matching matrix.
    /// </summary>
    public static Transform Rotation(double angleRadians, Vector3d rotationAxis, Point3d rotationCenter) => throw new NotSupportedException();
    public static Transform Scale(Point3d anchor, double scaleFactor) => throw new NotSupportedException();
    public static Transform PlaneToPlane(Plane plane0, Plane plane1) => throw new NotSupportedException();
    public static Transform Mirror(Plane mirrorPlane) => throw new NotSupportedException();
    public static Transform Mirror(Point3d pointOnMirrorPlane, Vector3d normalToMirrorPlane) => throw new NotSupportedException();
    public static Transform Translation(Vector3d motion) => throw new NotSupportedException();
  }

  public struct BoundingBox
  {
    public Point3d Corner(bool minX, bool minY, bool minZ) => throw new NotSupportedException();
  }

  public struct Rectangle3d
  {
    public Rectangle3d(Plane plane, double width, double height) => throw new NotSupportedException();
    public NurbsCurve ToNurbsCurve() => throw new NotSupportedException();
  }

  public enum CurveEnd { Both }

  public enum CurveOffsetCornerStyle { None }
}

namespace Rhino.Geometry.Intersect
{
  public static class Intersection
  {
    /// <summary>
    /// Both intersections throw here; RhinoCommon computes them.
    /// </summary>
    public static bool BrepBrep(Brep brepA, Brep brepB, double tolerance, out Curve[] intersectionCurves, out Point3d[] intersectionPoints) => throw new NotSupportedException();
    public static bool LineLine(Line lineA, Line lineB, out double a, out double b, double tolerance, bool finiteSegments) => throw new NotSupportedException();
  }
}

namespace Rhino
{
  // The files name none of the types between the document and its viewport; each has only the
  // member the call chain needs.
  public class RhinoDoc
  {
    /// <summary>
    /// Throws here; in Rhino this gives the active document.
    /// </summary>
    public static RhinoDoc ActiveDoc => throw new NotSupportedException();
    public ViewTable Views => throw new NotSupportedException();
  }

  public class ViewTable
  {
    public RhinoView ActiveView => throw new NotSupportedException();
  }

  public class RhinoView
  {
    public RhinoViewport ActiveViewport => throw new NotSupportedException();
  }

  public class RhinoViewport
  {
    public bool GetCameraFrame(out Geometry.Plane frame) => throw new NotSupportedException();
  }
}
