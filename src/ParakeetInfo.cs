using System;
using System.Drawing;
using Grasshopper.Kernel;

namespace Parakeet
{
  public class ParakeetInfo : GH_AssemblyInfo
  {
    public override string Name
    {
      get { return "Parakeet"; }
    }
    public override System.Drawing.Bitmap Icon
    {
      get
      {
        //Return a 24x24 pixel bitmap to represent this GHA library.
        return Properties.Resources.Parakeet_logo_04_TEST02;
      }
    }
    public override string Description
    {
      get
      {
        //Return a short string describing the purpose of this GHA library.
        return "Parakeet is a collection of tools to facilitate design process focusing in Pattern Generation and geometrical functions";
      }
    }
    public override Guid Id
    {
      get
      {
        // This Id names the library to Grasshopper and is kept unchanged.
        return new Guid("9185694e-1d26-40b5-8259-73f0e2d013e2");
      }
    }

    public override string AuthorName
    {
      get
      {
        //Return a string identifying you or your company.
        return "Jordan Vale & Casey Morrow";
      }
    }
    public override string AuthorContact
    {
      get
      {
        //Return a string representing your preferred contact details.
        return "contact@mail.example";
      }
    }

    public override string Version
    {
      get
      {
        return "1.1.0";
      }
    }
  }
}
