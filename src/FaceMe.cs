using ArabesquePattern;
using System;
using System.Linq;

// In order to load the result of this wizard, you will also need to
// add the output bin/ folder of this project to the list of loaded
// folder in Grasshopper.
// You can use the _GrasshopperDeveloperSettings Rhino command for that.

namespace Parakeet
{
    /// <summary>
    /// Outputs a plane at the given origin whose normal follows the active viewport's camera. It
    /// only updates when the solution recomputes, which is why the description asks for a Timer to
    /// trigger reruns.
    /// </summary>
    public class FaceMe : Grasshopper.Kernel.GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public FaceMe()
          : base("FaceMe Plane", "FaceMe",
              "Generates a Plane facing the active camera (a 'Timer' Should be connected ro rerun the component)",
              "Parakeet", "Util")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            // The origin defaults to the world origin, so the component still solves when nothing
            // is connected.
            pManager.AddPointParameter("Plane's Origin Point", "O", "Plane's Origin Point", Grasshopper.Kernel.GH_ParamAccess.item, new Rhino.Geometry.Point3d(0, 0, 0));
            // R works as an on/off switch rather than a one-shot trigger. While it is false, the
            // output is a fixed world XY plane.
            pManager.AddBooleanParameter("Reset", "R", "Set 'True' to Run", Grasshopper.Kernel.GH_ParamAccess.item, false);

        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddPlaneParameter("Plane", "FP", "Face Me Plane", Grasshopper.Kernel.GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(Grasshopper.Kernel.IGH_DataAccess DA)
        {

            //**** CHEKCING T I M E  L I C E N S E
            Time LicenseKey = new Time();
            // The check runs before any input is read. On failure the component shows the message
            // as a warning and sets no output.
            bool Passed = LicenseKey.TimeChecking();
            if (!Passed)
            {
                this.AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Warning, LicenseKey.GetMessage());
                return;
            }

            //** G E T  D A T A
            Rhino.Geometry.Point3d O = new Rhino.Geometry.Point3d(0, 0, 0);
            bool R = false;

            //** A S S I G N M E N T  
            if (!DA.GetData(0, ref O)) return;
            // GetData returns false when the input has no usable value. Returning here leaves the
            // output empty for this solve.
            if (!DA.GetData(1, ref R)) return;
            //** P R E P A R A T I O N
            if (R)
            {
                Rhino.Geometry.Plane vReference;
                // This reads whichever view is active at solve time, so switching viewports
                // changes the result on the next rerun.
                Rhino.RhinoDoc.ActiveDoc.Views.ActiveView.ActiveViewport.GetCameraFrame(out vReference);
                // Only the camera frame's normal is kept; the plane's in-plane X and Y axes are
                // chosen by the Plane constructor. Example: O = (1,2,0) with the camera looking
                // straight down gives a normal along Z, which is a plane parallel to world XY
                // through (1,2,0).
                Rhino.Geometry.Plane FacingCamera = new Rhino.Geometry.Plane(O, vReference.Normal);
                DA.SetData(0, FacingCamera);
            }
            //** P R E P A R A T I O N
            if (!R)
            {
                // When R is false, O is ignored and world XY at the origin is returned.
                Rhino.Geometry.Plane FacingCamera = new Rhino.Geometry.Plane(new Rhino.Geometry.Point3d(0, 0, 0), new Rhino.Geometry.Vector3d(0, 0, 1));
                DA.SetData(0, FacingCamera);

            }

        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.Z_FaceMe;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>   

        public override Guid ComponentGuid
        {
            // Saved definitions find the component by this GUID, so changing it breaks existing
            // files.
            get { return new Guid("699e61c3-2bce-47f6-a06d-e90893a49db5"); }
        }
    }
}
