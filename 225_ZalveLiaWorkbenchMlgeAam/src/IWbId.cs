/*
 * An identifier that knows the scope that issued it and its parent identifier, forming a hierarchy
 * of ids.
 */
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  public interface IWbId : IWbPart
  {
    /// <summary>
    /// The scope.
    /// </summary>
    IWbIdScope Scope { get; }

    /// <summary>
    /// The parent ID.
    /// </summary>
    IWbId Parent { get; }
  }
}
