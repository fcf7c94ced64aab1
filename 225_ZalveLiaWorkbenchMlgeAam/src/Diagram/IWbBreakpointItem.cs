/*
 * A diagram item that also carries breakpoint state, which points back through Parent.
 */
using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  public interface IWbBreakpointItem : IWbDiagramItem
  {
    /// <summary>
    /// Breakpoint.
    /// </summary>
    IWbBreakpointInfo Breakpoint { get; }
  }
}
