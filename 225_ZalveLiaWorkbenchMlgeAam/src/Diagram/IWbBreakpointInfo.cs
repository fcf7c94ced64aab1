/*
 * Describes the breakpoint state attached to a diagram item: whether a breakpoint is set, whether
 * it is enabled, and a running flag, all settable and observable so views can refresh when one
 * changes. Parent points back to the IWbBreakpointItem that exposes this object through its
 * Breakpoint property, so the item and its breakpoint info form a two-way pair.
 */
using System.ComponentModel;

namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  public interface IWbBreakpointInfo: INotifyPropertyChanged
  {
    /// <summary>
    /// The Parent.
    /// </summary>
    IWbBreakpointItem Parent { get; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is a breakpoint.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is breakpoint; otherwise, <c>false</c>.
    /// </value>
    bool IsBreakpoint { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this breakpoint is enabled.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this breakpoint is enabled; otherwise, <c>false</c>.
    /// </value>
    bool IsEnabled { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is running.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is running; otherwise, <c>false</c>.
    /// </value>
    bool IsRunning { get; set; }
  }
}
