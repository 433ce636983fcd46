/*
 * Deletes the named files from a folder when the boolean input is true, then lists the files the
 * folder holds. The listing runs on every solve, so with delete off the component only reports the
 * folder's contents.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Parakeet
{
  public class DeleteFiles : GH_Component
  {
    public DeleteFiles() : base("Delete Files", "Del files", "Delete files from a repository", "Parakeet", "Util")
    {
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddBooleanParameter("delete", "del", "delete", GH_ParamAccess.item, false);
      pManager.AddTextParameter("Folder path", "FP", "Repository path", GH_ParamAccess.item);
      pManager.AddTextParameter("File names", "FN", "File names to delete (ex: file.txt) ", GH_ParamAccess.list, new List<string>() { "1.txt" });
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddTextParameter("Repository files", "EF", "Exisiting files in the repository", GH_ParamAccess.list);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      ArabesquePattern.Time time = new ArabesquePattern.Time();
      if (!time.TimeChecking())
      {
        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, time.GetMessage());
        return;
      }
      var delete = false;
      var path = "";
      var fileNames = new List<string>();

      if (!DA.GetData(0, ref delete)) return;
      if (!DA.GetData(1, ref path)) return;
      if (!DA.GetDataList(2, fileNames)) return;
      // Deletion is skipped when the folder does not exist, and names with no matching file are
      // ignored.
      if (delete)
      {
        if (Directory.Exists(path))
        {
          System.Threading.Thread.Sleep(1);

          //ok and now delete each file
          foreach (var item in fileNames)
          {
            // Each name is joined to the folder path with Path.Combine, so the default name 1.txt
            // targets that file inside the folder.
            var filePath = Path.Combine(path, item);
            if (File.Exists(filePath)) File.Delete(filePath);
          }
        }

      }
      // Directory.GetFiles returns full paths rather than bare names, and it throws when the
      // folder is missing, even with delete off.
      var files = Directory.GetFiles(path);

      DA.SetDataList(0, files);

    }

    protected override System.Drawing.Bitmap Icon
    {
      get { return Properties.Resources.deletefile24; }
    }

    public override Guid ComponentGuid
    {
      get { return new Guid("514528A6-3D41-4A1E-8FF9-5AB91B4DB006"); }
    }
  }
}
