// A plain stand-in for the kernel of Grasshopper, the host that loads the plug-in, which no
// registry serves: the library info, the enums and the data access that components use. Only what
// the plug-in, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Grasshopper.Kernel
{
  public enum GH_ParamAccess { item, list, tree }

  public enum GH_Exposure { primary, secondary, tertiary, quarternary, quinary, senary, septenary }

  public enum GH_RuntimeMessageLevel { Remark, Warning, Error }

  /// <summary>What a plug-in library tells the host about itself.</summary>
  public abstract class GH_AssemblyInfo
  {
    public virtual string Name => null;
    public virtual Bitmap Icon => null;
    public virtual string Description => null;
    public virtual Guid Id => Guid.Empty;
    public virtual string AuthorName => null;
    public virtual string AuthorContact => null;
    public virtual string Version => null;
  }

  /// <summary>How a component reads its inputs and sets its outputs while it solves.</summary>
  public interface IGH_DataAccess
  {
    bool GetData<T>(int index, ref T destination);
    bool GetData<T>(string name, ref T destination);
    bool GetDataList<T>(int index, List<T> list);
    bool SetData(int index, object data);
    bool SetDataList(int index, IEnumerable data);
    bool SetDataTree<T>(int index, DataTree<T> tree);
  }
}
