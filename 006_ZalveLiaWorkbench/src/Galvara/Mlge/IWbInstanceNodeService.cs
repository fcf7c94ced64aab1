using System.Runtime.InteropServices;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Workbench.Galvara.Mlge
{
  /// <summary>
  /// To manage ACF instance node in the tree
  /// </summary>
  [Guid("D1BC648C-F0EF-496a-B010-E054D8BEF17B")]
  public interface IWbInstanceNodeService
  {
    /// <summary>
    /// Create an instance node in the tree
    /// </summary>
    /// <param name="acfVariable"></param>
    /// <returns></returns>
    IAcfTreeNode CreateInstanceNode(IAcfVariable acfVariable);

    /// <summary>
    /// Remove an instance node from the tree
    /// </summary>
    /// <param name="acfVariable"></param>
    void RemoveInstanceNode(IAcfVariable acfVariable);

    /// <summary>
    /// Get the variable object link to node
    /// </summary>
    /// <param name="acfTreeNode"></param>
    IAcfVariable GetAcfVariable(IAcfTreeNode acfTreeNode);

    /// <summary>
    /// Builds a variable access for variableName within acfElement, resolved through symbolsTable.
    /// This is the type taken by the spy list overloads that accept IAcfVariableAccess.
    /// </summary>
    IAcfVariableAccess CreateIAcfVariableAccess(IAcfElement acfElement, string variableName, IAcfSymbolicElementTable symbolsTable);
  }
}
