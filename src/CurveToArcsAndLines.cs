/*
 * Approximates one curve by arcs and lines using RhinoCommon's ToArcsAndLines. The four numeric
 * inputs pass straight through as tolerance, angle tolerance in radians, minimum segment length
 * and maximum segment length.
 */
using System;

using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Parakeet
{
    public class CurveToArcsAndLines : GH_Component
    {
        public CurveToArcsAndLines()
          : base("Curve to Arcs and Lines", "Curve > Arc/Line",
              "converts a curve to arcs and lines",
              "Parakeet", "Curve")
        {
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Curve", "C", "Curve to convert to arcs and lines", GH_ParamAccess.item);
            // The input default of 0.1 is what reaches the solve when the input is left alone, not
            // the local 0.01 below.
            pManager.AddNumberParameter("Tolerance", "T", "The tolerance. This is the maximum deviation from arc midpoints to the curve. When in doubt, use the document's model space absolute tolerance.", GH_ParamAccess.item, 0.1);
            pManager.AddNumberParameter("Angle tolerance", "AT", "The angle tolerance in radians. This is the maximum deviation of the arc end directions from the curve direction. When in doubt, use the document's model space angle tolerance.", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Minimum Length", "minL", "The minimum segment length.", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Maximuum Length", "maxL", "The Maximuum segment length.", GH_ParamAccess.item, 1000);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddCurveParameter("Arcs/Lines", "Cr", "Converted arcs and lines", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            ArabesquePattern.Time Time = new ArabesquePattern.Time();
            if (!Time.TimeChecking())
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, Time.GetMessage());
                return;
            }

            // These locals are only starting values. Each is replaced by its input when the read
            // succeeds, and any failed read ends the solve.
            double inTol = 0.01;
            double inAngleTol = 0;
            double minLength = 0;
            double maxLength = 1000;

            // A one-element array gives GetData a ref target for the curve.
            var inCurve = new Curve[1];
            if (!DA.GetData(0, ref inCurve[0])) return;
            if (!DA.GetData(1, ref inTol)) return;
            if (!DA.GetData(2, ref inAngleTol)) return;
            if (!DA.GetData(3, ref minLength)) return;
            if (!DA.GetData(4, ref maxLength)) return;
            if (inCurve == null) return;
            // inTol limits how far the arc midpoints stray from the curve, inAngleTol limits the
            // arc end directions, and minLength and maxLength bound each segment.
            Curve arcsAndLines = inCurve[0].ToArcsAndLines(inTol, inAngleTol, minLength, maxLength);
            DA.SetData(0, arcsAndLines);
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.curvetoarc24;
        /// <summary>
        /// Primary exposure places the component in the first group of its panel.
        /// </summary>
        public override GH_Exposure Exposure
            => GH_Exposure.primary;
        public override Guid ComponentGuid => new Guid("3636BF5A-DC87-4B16-8CED-74198D582813");
    }
}
