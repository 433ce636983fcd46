/*
 * Maps each parameter t to a color by piecewise-linear interpolation of the red, green and blue
 * channels across an evenly spaced list of input colors. The colors are placed at equal steps from
 * 0 to 1, and each t is matched to the first interval that contains it. The blended channels are
 * then rounded into an opaque color, and the alpha of the input colors is not used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Rhino.Geometry;
using System.Drawing;

namespace Parakeet
{
  public class ColorInterpolation : GH_Component
  {
    public ColorInterpolation() : base("Interpolate Color", "Interpolate Color", "Interpolates a Collection of Colors", "Parakeet", "Util") { }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddColourParameter("Colors", "C", "Colors to interpolate", GH_ParamAccess.list);

      pManager.AddNumberParameter("Interpolation Parameters", "t", "Normalized (Between 0~1) interpolation parameters", GH_ParamAccess.list);
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddColourParameter("Interpolated Colors", "C", "Interpolated Colors", GH_ParamAccess.list);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      ArabesquePattern.Time time = new ArabesquePattern.Time();
      if (!time.TimeChecking())
      {
        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, time.GetMessage());
        return;
      }

      var colors = new List<Color> ();
      var ts = new List<double>();

      if (!DA.GetDataList(0, colors)) { return; }
      if (!DA.GetDataList(1, ts)) { return; }

      var Rs = new List<double>();
      var Gs = new List<double>();
      var Bs = new List<double>();
      var intervals = new List<double>();
      var colorsResult = new List<Color>();

      for (int i = 0; i < colors.Count; i++)
      {
        // Stops sit at i/(count-1): four colors give 0, 1/3, 2/3 and 1, so the first color is at 0
        // and the last at 1.
        intervals.Add((1.0 /(colors.Count() - 1))* i);
      }
      
      foreach (var c in colors)
      {
        Rs.Add(c.R);
        Gs.Add(c.G);
        Bs.Add(c.B);
      }
      
      // A t outside [0,1] matches no interval and adds nothing, so the output can be shorter than
      // the t list and then no longer lines up with it by index.
      for (int i = 0; i < ts.Count(); i++)
      {
        for (int j = 0; j < colors.Count()-1; j++)
        {
          // Both bounds are inclusive, so a t exactly on an inner stop is taken by the lower
          // interval, and the break prevents a second match.
          if ((ts[i] >= intervals[j]) && (ts[i] <= intervals[j + 1]))
          {
            // Example with stops 0 and 0.5, R going from 0 to 200, and t = 0.2: (200 - 0) * (0.2 -
            // 0) / 0.5 + 0 = 80.
            var r = ((Rs[j + 1] - Rs[j]) * (ts[i] - intervals[j])) / (intervals[j + 1] - intervals[j]) + Rs[j];
            var g = ((Gs[j + 1] - Gs[j]) * (ts[i] - intervals[j])) / (intervals[j + 1] - intervals[j]) + Gs[j];
            var b = ((Bs[j + 1] - Bs[j]) * (ts[i] - intervals[j])) / (intervals[j + 1] - intervals[j]) + Bs[j];
            // Convert.ToInt32 rounds halves to the nearest even integer. Each channel lies between
            // two input channel values, so it stays within 0..255, and FromArgb with three
            // arguments sets alpha to 255.
            colorsResult.Add(Color.FromArgb(Convert.ToInt32(r), Convert.ToInt32(g), Convert.ToInt32(b)));
            break;
          }
        }

      }

       

      DA.SetDataList(0, colorsResult);
    }

    protected override System.Drawing.Bitmap Icon
    {
      get { return Properties.Resources._00_colorinterpolate; }
    }

    public override Guid ComponentGuid
    {
      get { return new Guid("c77420d6-77b4-424f-ad7c-77ca8cf8efb3"); }
    }
  }
}
