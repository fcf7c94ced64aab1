using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Workbench.Internal.LogicalValues
{
  /// <summary>
  /// The logical values that the user has set on variables, kept per variable access.
  /// </summary>
  public interface ILogicalValueProvider
  {
    /// <summary>
    /// Every variable access that holds a logical value.
    /// </summary>
    IEnumerable<IAcfVariableAccess> GetAllVariableAccess();

    /// <summary>
    /// Sets the logical value of the variable of this full name.
    /// </summary>
    void SetLogicalValue(string fullName, IAcfValue value);
  }

  /// <summary>
  /// Service type of the logical values port, under the port's GUID.
  /// </summary>
  [Guid(LogicalValuesPortGuid.ServiceGuidString)]
  public interface SLogicalValues
  {
  }
}
