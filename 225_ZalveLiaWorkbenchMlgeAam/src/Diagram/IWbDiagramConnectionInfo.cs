/*
 * Geometry of a connection as a settable array of WPF points, with change notification so the
 * drawing can refresh.
 */
using System.ComponentModel;
using System.Windows;

namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  public interface IWbDiagramConnectionInfo : INotifyPropertyChanged, IWbDiagramElementInfo
  {
    /// <summary>
    /// Points.
    /// </summary>
    Point[] Points { get; set; }
  }   
}
