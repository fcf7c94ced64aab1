using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Workbench.Aam.SpyList
{
  /// <summary>
  /// SpyList service specific for Workbench. 
  /// </summary>
  [Guid("CE775870-25C5-4f79-AD31-2F1C2D98F784")]
  [ComVisible(true)]
  public interface IWbSpyListService : IAcfService
  {
    /// <summary>
    /// Create, if it doesn't exist, a SpyList Window then add variables to this named windows.
    /// </summary>
    /// <param name="spyListName">SpyList name.</param>
    /// <param name="variables">The variables to add.</param>
    /// <returns><c>True</c> if spyList window exist and variables was added; otherwise <c>False</c></returns>
    /// <remarks>
    /// Two spy list windows objects od the same name are not permitted.
    /// <see cref="GetSpyListNames"/>
    /// </remarks>
    bool AddToSpyListWindow(string spyListName, IEnumerable<IAcfVariable> variables);

    /// <summary>
    /// Get the SpyList active window then add variables to it.<br/>
    /// If it didn't existed, this method create it.
    /// </summary>
    /// <param name="variables">Variables to add.</param>
    /// <returns><c>True</c> if spy list window is active and the variables were added; otherwise <c>False</c></returns>
    bool AddToSpyListWindow(IEnumerable<IAcfVariable> variables);
    
    /// <summary>
    /// Create, if it doesn't exist, a SpyList Window then add variables access to this named windows.
    /// </summary>
    /// <param name="spyListName">SpyList name.</param>
    /// <param name="expressions">The variables to add.</param>
    /// <returns><c>True</c> if spyList window exist and variables was added; otherwise <c>False</c></returns>
    /// <remarks>
    /// Two spy list windows objects od the same name are not permitted.
    /// <see cref="GetSpyListNames"/>
    /// </remarks>
    bool AddToSpyListWindow(string spyListName, IEnumerable<IAcfVariableAccess> expressions);

    /// <summary>
    /// Get the SpyList active window then add variables access to it.<br/>
    /// If it didn't existed, this method create it.
    /// </summary>
    /// <param name="expressions">Variables access to add.</param>
    /// <returns><c>True</c> if spy list window is active and the variables were added; otherwise <c>False</c></returns>
    bool AddToSpyListWindow(IEnumerable<IAcfVariableAccess> expressions);

    /// <summary>
    /// Get the SpyList names currently existing.
    /// </summary>
    /// <returns>List of SpyList Names.</returns>
    /// <remarks>
    /// <see cref="AddToSpyListWindow(string, System.Collections.Generic.IEnumerable{ZalveLia.Acf.Control.IAcfVariable})"/>
    /// </remarks>
    IEnumerable<string> GetSpyListNames();
  }
}
