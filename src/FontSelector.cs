using ArabesquePattern;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

// In order to load the result of this wizard, you will also need to
// add the output bin/ folder of this project to the list of loaded
// folder in Grasshopper.
// You can use the _GrasshopperDeveloperSettings Rhino command for that.

namespace Parakeet
{
    /// <summary>
    /// Lists the font family names installed on this machine and returns the one at index Fi.
    /// </summary>
    public class FontSelector : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public FontSelector()
          : base("FontSelector", "fonts",
              "Lists all the font currently installed on this machine. Use Fi parameter to retrieve 'i'th font from the list.",
              "Parakeet", "Curve")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            // A default of 0 selects the first family in the list.
            pManager.AddIntegerParameter("Fi", "Fi", "TIndex for the font to be selected. See output parameter Fonts for the list of available fonts ", GH_ParamAccess.item, 0);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Fonts", "F", "List of all Fonts (Font Family Names) available ", GH_ParamAccess.list);
            pManager.AddTextParameter("iFont", "iF", "Name of the Selected Font ", GH_ParamAccess.item);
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
            bool Passed = LicenseKey.TimeChecking();
            if (!Passed)
            {
                this.AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Warning, LicenseKey.GetMessage());
                return;
            }

            int Fi = 0;
            // Fi is used as a zero-based index into the list built below, in the order the
            // collection reports families.
            if (!DA.GetData(0, ref Fi)) return;

            List<string> lstFonts = new List<string>();
            // The collection is rebuilt on every solve and disposed at its end. Fonts installed or
            // removed between solves show up on the next run.
            using System.Drawing.Text.InstalledFontCollection installedFontCollection = new System.Drawing.Text.InstalledFontCollection();

            // Get the array of FontFamily objects.
            foreach (System.Drawing.FontFamily ff in installedFontCollection.Families)
            {
                // Only the family name is kept, not styles, so one entry covers regular, bold and
                // the other faces.
                lstFonts.Add(ff.Name);
            }
            // The full list is published first, so the F output is set before the indexed lookup
            // is made.
            DA.SetDataList(0, lstFonts);
            // The indexer requires 0 <= Fi < lstFonts.Count; any other value makes the List
            // indexer throw.
            DA.SetData(1, lstFonts[Fi]);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.FontSelector;
            }
        }
        public override GH_Exposure Exposure
        {
            // quarternary places this component in the fourth exposure group of its panel.
            get { return GH_Exposure.quarternary; }
        }
        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Saved definitions find the component by this GUID, so changing it breaks existing
            // files.
            get { return new Guid("d461debc-441c-479b-8014-f14dbf3c3a79"); }
        }
    }
}
