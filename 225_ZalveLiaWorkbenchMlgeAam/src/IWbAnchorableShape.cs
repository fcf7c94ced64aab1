/*
 * A shape part that exposes a read-only string tag.
 */
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  public interface IWbAnchorableShape : IWbPart
  {
    /// <summary>
    /// Tag.
    /// </summary>
    string Tag { get; }
  }
}
